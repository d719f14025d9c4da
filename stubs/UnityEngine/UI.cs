// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems; the engine is not to be had here). Nothing is drawn: Text, Image and
// Button keep their state, a tap raises a Button's onClick when it is interactable, and a change of
// ScrollRect's horizontal position raises onValueChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    public abstract class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Calls.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Image : MonoBehaviour
    {
        private float m_FillAmount = 1;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && interactable)
            {
                m_OnClick.Invoke();
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private float m_Horizontal;

        public RectTransform content;

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Horizontal; }
            set
            {
                value = Mathf.Clamp01(value);
                if (value != m_Horizontal)
                {
                    m_Horizontal = value;
                    // Here onValueChanged is raised inside the setter, with y always 0. Unity
                    // raises it from the ScrollRect's LateUpdate, passing the full normalized
                    // position.
                    m_OnValueChanged.Invoke(new Vector2(value, 0));
                }
            }
        }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }
}

namespace UnityEngine.Windows.Speech
{
    public enum ConfidenceLevel
    {
        High,
        Medium,
        Low,
        Rejected
    }
}
