// Stand-in for TextMeshPro (TMPro): TMP_Text with text and the Graphic colour; TextMeshPro (3D) and TextMeshProUGUI.
using UnityEngine.UI;
namespace TMPro;

public abstract class TMP_Text : MaskableGraphic { public string text = ""; }
public class TextMeshPro : TMP_Text { }
public class TextMeshProUGUI : TMP_Text { }
