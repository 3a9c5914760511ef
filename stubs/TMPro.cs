// Stand-in for TextMeshPro (TMPro): TMP_Text with text and the Graphic colour; TextMeshPro (3D) and TextMeshProUGUI.
using UnityEngine;
using UnityEngine.UI;
namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36f;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public bool enableAutoSizing, richText = true;
        public int maxVisibleCharacters = 99999;
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, float arg0) => text = Format(sourceText, arg0);
        public void SetText(string sourceText, float arg0, float arg1) => text = Format(sourceText, arg0, arg1);
        static string Format(string s, params float[] a)
        {
            for (int i = 0; i < a.Length; i++)
            {
                int st = s.IndexOf("{" + i); if (st < 0) continue; int en = s.IndexOf('}', st);
                string spec = s.Substring(st + 1, en - st - 1); int c = spec.IndexOf(':');
                int dec = c >= 0 && int.TryParse(spec.Substring(c + 1), out var d) ? d : 0;
                s = s.Substring(0, st) + a[i].ToString("F" + dec) + s.Substring(en + 1);
            }
            return s;
        }
        public void ForceMeshUpdate() { }
    }
    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
