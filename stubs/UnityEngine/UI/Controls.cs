// Stand-in for Unity's UI controls and layout (UnityEngine.UI: Selectable, Toggle, Slider, ScrollRect,
// InputField, LayoutElement, LayoutGroup, GridLayoutGroup, CanvasScaler, GraphicRaycaster): state holders;
// Toggle runs its listeners when clicked.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        bool m_Interactable = true;

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        protected bool IsActiveAndInteractable()
        {
            return enabled && gameObject.activeInHierarchy && IsInteractable();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_IsOn;
        ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Setting a new value runs the listeners, as in Unity.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        // A click flips the toggle.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActiveAndInteractable())
                return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float m_MinValue;
        float m_MaxValue = 1f;
        float m_Value;
        SliderEvent m_OnValueChanged = new SliderEvent();

        public bool wholeNumbers;

        // Clamped to min..max; a change runs the listeners.
        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (wholeNumbers)
                v = Mathf.Round(v);
            if (m_Value == v)
                return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { SetNormalized(new Vector2(value, m_NormalizedPosition.y)); }
        }

        void SetNormalized(Vector2 v)
        {
            if (v == m_NormalizedPosition)
                return;
            m_NormalizedPosition = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string m_Text = "";
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public TouchScreenKeyboardType keyboardType;

        // A change runs the value-changed listeners (editing ends only through onEndEdit's own Invoke).
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_Text == v)
                    return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : MonoBehaviour
    {
        public float minWidth = -1f;
        public float minHeight = -1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : MonoBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float matchWidthOrHeight;
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
