// Stand-in for the game engine's UI: components keep what the scripts set; the host clicks buttons
// by invoking onClick and drags sticks through the pointer handlers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in m_listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float m_value;
        public float minValue;
        public float maxValue = 1f;
        public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Scrollbar : Selectable
    {
        float m_value;
        public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
    }

    /// <summary>Typing is the host setting text, which the field shows in its text component.</summary>
    public class InputField : Selectable
    {
        string m_text = string.Empty;
        public Text textComponent;
        public int caretPosition { get; private set; }

        public string text
        {
            get { return m_text; }
            // A null value is stored as an empty string, and the text component is updated, but no
            // change event fires and no character limit or content filtering is applied here,
            // unlike Unity's InputField.
            set { m_text = value ?? string.Empty; if (textComponent != null) textComponent.text = m_text; }
        }

        /// <summary>
        /// The shift argument is ignored here and the caret simply jumps to the end; in Unity a
        /// true shift keeps the selection anchor and selects up to the end.
        /// </summary>
        public void MoveTextEnd(bool shift) { caretPosition = m_text.Length; }
    }

    public class LayoutElement : EventSystems.UIBehaviour
    {
        public float minWidth = -1;
        public float preferredWidth = -1;
    }
}
