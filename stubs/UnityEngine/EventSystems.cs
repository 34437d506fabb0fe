// Stands in for UnityEngine.EventSystems: the EventSystem, pointer event data, the handler
// interfaces and ExecuteEvents (no raycasting: the host names the target).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system argument is ignored in this stub, while Unity's BaseEventData keeps it
        /// for the data's event system and selection.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public bool eligibleForClick { get; set; }
        public Vector2 delta { get; set; }
    }

    /// <summary>Unity's UI behaviour base.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get { return s_Current; }
            set { s_Current = value; }
        }

        protected virtual void OnEnable()
        {
            if (s_Current == null)
            {
                s_Current = this;
            }
        }

        protected virtual void OnDisable()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T t = data as T;
            if (t == null)
            {
                throw new ArgumentException("Invalid type: " + data.GetType() + " passed to event expecting " + typeof(T));
            }
            return t;
        }

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler =
            delegate (IPointerEnterHandler h, BaseEventData d) { h.OnPointerEnter(ValidateEventData<PointerEventData>(d)); };
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler =
            delegate (IPointerExitHandler h, BaseEventData d) { h.OnPointerExit(ValidateEventData<PointerEventData>(d)); };
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler =
            delegate (IPointerDownHandler h, BaseEventData d) { h.OnPointerDown(ValidateEventData<PointerEventData>(d)); };
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler =
            delegate (IPointerUpHandler h, BaseEventData d) { h.OnPointerUp(ValidateEventData<PointerEventData>(d)); };
        /// <summary>
        /// Unity's ExecuteEvents also offers dragHandler, endDragHandler and other functions. This
        /// stub stops at pointerClickHandler, so IDragHandler and IEndDragHandler have no ready
        /// EventFunction here.
        /// </summary>
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            delegate (IPointerClickHandler h, BaseEventData d) { h.OnPointerClick(ValidateEventData<PointerEventData>(d)); };

        // The handlers of type T on the object: components that are active and enabled.
        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return list;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T))
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled)
                {
                    continue;
                }
                list.Add((T)(object)c);
            }
            return list;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try
                {
                    functor(h, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return Handlers<T>(go).Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
