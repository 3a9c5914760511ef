// Stand-in for UnityEngine.CanvasGroup and UnityEngine.UI (Graphic, Image, Selectable, Button, InputField): plain records;
// a click is Button.onClick.Invoke().
using System;
using UnityEngine.Events;
namespace UnityEngine
{
    public class CanvasGroup : Behaviour { public float alpha = 1f; }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour { public Color color = Color.white; }
    public abstract class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic { public Sprite sprite; }
    public class Selectable : MonoBehaviour { public bool interactable = true; public Image image; }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new();
    }
    public class InputField : Selectable { }
}
