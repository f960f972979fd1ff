// Stand-in for UnityEngine.UI's controls (Unity UI): Scrollbar, ScrollRect, InputField and GridLayoutGroup, with
// the values and events the game uses. Setting a value raises its onValueChanged, as in Unity; there is no layout.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour
    {
        public class ScrollEvent : UnityEvent<float> { }

        float m_Value;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
    }

    public class InputField : Behaviour
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";

        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public bool isFocused { get; private set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        /// <summary>The text, cut to characterLimit when one is set; a change raises onValueChanged.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField() => isFocused = true;

        /// <summary>The stand-in's own, for the player: typing ends, as the return key does.</summary>
        public void EndEdit()
        {
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }
}
