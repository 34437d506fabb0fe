/*
 * Routes the EventSystem's pointer events on one object to plain delegate fields. Get attaches the
 * component once, and callers assign the handler they need. An unset field makes its event a
 * no-op.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Per-object pointer callbacks fed by the EventSystem: Get(go).onClick = handler. Each callback
/// gets the object; onDrag also gets the pointer's movement, and onDragOut runs when a drag ends.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler, IDragHandler, IEndDragHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Plain fields, so "=" replaces any earlier handler, while "+=" chains handlers.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onDragOut;
    public VectorDelegate onDrag;

    /// <summary>
    /// The object's listener, added when it has none.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        // An existing listener is reused, so repeated Get calls do not stack components or drop
        // handlers already set.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            // A null eventData passes a zero delta instead of throwing.
            onDrag(gameObject, eventData != null ? eventData.delta : Vector2.zero);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Fires when a drag ends, wherever the pointer is, not when the pointer leaves the object.
        if (onDragOut != null)
        {
            onDragOut(gameObject);
        }
    }
}
