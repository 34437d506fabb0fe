/*
 * Turns a press and release on this UI element into one of four swipe events. The event depends on
 * how far and in which direction the mouse moved between them. OnPointerDown records the start
 * position, OnPointerUp classifies the move, and OnPointerExit cancels the gesture.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class UIDrag : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    private bool isDrag;
    [SerializeField]
    private float fFingerMoveHorizThreshold = 12f;
    private float fPressStartX;
    private float fPressStartY;
    [SerializeField]
    private float fFingerMoveVertThreshold = 16f;
    
    [Serializable]
    public class ButtonClickedEvent : UnityEvent { }
    [SerializeField, FormerlySerializedAs("onDragUP")]
    private ButtonClickedEvent m_OnDragUP = new ButtonClickedEvent();
    [SerializeField, FormerlySerializedAs("onDragDown")]
    private ButtonClickedEvent m_OnDragDown = new ButtonClickedEvent();
    [SerializeField, FormerlySerializedAs("onDragLeft")]
    private ButtonClickedEvent m_OnDragLeft = new ButtonClickedEvent();
    [SerializeField, FormerlySerializedAs("onDragRight")]
    private ButtonClickedEvent m_OnDragRight = new ButtonClickedEvent();

    /// <summary>
    /// Uses Input.mousePosition, in screen pixels with y growing upward, rather than the event
    /// data's position.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        isDrag = true;
        fPressStartX = Input.mousePosition.x;
        fPressStartY = Input.mousePosition.y;
    }

    /// <summary>
    /// Nothing fires unless a press is still pending, so releasing after OnPointerExit does
    /// nothing.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDrag == true)
        {
            isDrag = false;
            float dx = Input.mousePosition.x - fPressStartX;
            float dy = Input.mousePosition.y - fPressStartY;
            // Mouse y falls as the pointer moves toward the bottom of the screen. A move that is
            // mostly downward fires m_OnDragUP once it passes 12 pixels, e.g. dx=-20, dy=-50.
            if ((dy < 0) && (Mathf.Abs(dx) < Mathf.Abs(dy)))
            {
                if ((dy < -fFingerMoveHorizThreshold))
                {
                    if ((this.m_OnDragUP != null))
                    {
                        this.m_OnDragUP.Invoke();
                    }
                }
            }
            else if ((Mathf.Abs(dx) * Screen.height >= Mathf.Abs(dy) * Screen.width))
            {
                if ((dx < -fFingerMoveHorizThreshold))
                {
                    if ((this.m_OnDragLeft != null))
                    {
                        this.m_OnDragLeft.Invoke();
                    }
                }
                else if ((dx > fFingerMoveHorizThreshold))
                {
                    if ((this.m_OnDragRight != null))
                    {
                        this.m_OnDragRight.Invoke();
                    }
                }
            }
            else if ((dy > fFingerMoveVertThreshold))
            {
                if ((this.m_OnDragDown != null))
                {
                    this.m_OnDragDown.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// Leaving the element drops the press, so a drag that exits is never reported.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isDrag = false;
        fPressStartX = 0f;
        fPressStartY = 0f;
    }
}
