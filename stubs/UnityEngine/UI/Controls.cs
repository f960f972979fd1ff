// Stand-in for UnityEngine.UI's controls (Unity UI): Scrollbar, ScrollRect, InputField and GridLayoutGroup, with
// the values and events the game uses. Setting a value raises its onValueChanged, as in Unity; there is no layout.
using UnityEngine.EventSystems;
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

    /// <summary>A drag on it (while enabled) moves its content along the directions it scrolls in; nothing bounds it.</summary>
    public class ScrollRect : Behaviour, EventSystems.IBeginDragHandler, EventSystems.IDragHandler, EventSystems.IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public void OnBeginDrag(EventSystems.PointerEventData eventData) { }

        public void OnDrag(EventSystems.PointerEventData eventData)
        {
            if (!enabled || content == null) return;
            content.localPosition += new Vector3(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f, 0f);
            onValueChanged.Invoke(content.localPosition);
        }

        public void OnEndDrag(EventSystems.PointerEventData eventData) { }
    }

    public class InputField : Behaviour, IPointerClickHandler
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

        /// <summary>A click on the field starts its edit.</summary>
        public void OnPointerClick(PointerEventData eventData) => ActivateInputField();

        /// <summary>The stand-in's own, for the player: typing ends, as the return key does.</summary>
        public void EndEdit()
        {
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }

    /// <summary>Lays its active children out in rows from the top left, as many to a row as its width holds (one at
    /// least), each cellSize apart plus spacing, inside the padding. While enabled it lays them out again at the end of
    /// a frame in which its children or its settings changed, as Unity's layout does when it is marked dirty.</summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        string m_LaidOut;

        void LateUpdate()
        {
            string state = $"{cellSize}{spacing}{padding.left},{padding.right},{padding.top}{(transform as RectTransform)?.sizeDelta}";
            foreach (Transform child in transform) state += child.GetInstanceID() + (child.gameObject.activeSelf ? "+" : "-");
            if (state == m_LaidOut) return;
            m_LaidOut = state;
            Layout();
        }

        public void Layout()
        {
            float width = transform is RectTransform r ? r.sizeDelta.x : cellSize.x;
            int columns = Mathf.Max(1, Mathf.FloorToInt((width - padding.left - padding.right + spacing.x) / (cellSize.x + spacing.x)));
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                int row = i / columns, column = i % columns;
                child.localPosition = new Vector3(padding.left + column * (cellSize.x + spacing.x) + cellSize.x / 2f,
                    -(padding.top + row * (cellSize.y + spacing.y) + cellSize.y / 2f), child.localPosition.z);
                i++;
            }
        }
    }
}
