/*
 * A button built on UIImage. It takes pointer down, up, click and exit events from the EventSystem
 * and forwards them to delegates and virtual hooks. Clicks are throttled: after an onClick call,
 * canClick stays false until Update sees more than _delay unscaled seconds pass. Down, up and exit
 * are not throttled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UGUI;

public class UIButton : UIImage, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,IPointerExitHandler
{

    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    [SerializeField]
    private float _delay = 0.2f;

    /// <summary>
    /// Starts false, so a click that arrives before the first Update re-arms it is ignored.
    /// </summary>
    bool canClick = false;

    float lastClickTime = 0;


    bool _needAnimate = true;
    public bool NeedAnimate
    {
        set { _needAnimate = value; }
        get { return _needAnimate; }
    }

    protected override void OnCreate()
    {
        base.OnCreate();

    }

    protected override bool OnInit()
    {
        // Calling OnButtonUp here makes subclass overrides run their released-state code once
        // before any pointer event.
        OnButtonUp();
        return base.OnInit();
    }


    protected virtual void OnExit()
    {

    }

    protected virtual void OnButtonUp()
    {
    }


    protected virtual void OnButtonDown()
    {

    }


    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
        
    }

    #region IPointerEventHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown.Invoke(gameObject);

        OnButtonDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp.Invoke(gameObject);

        OnButtonUp();

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click with no onClick bound neither uses up canClick nor restarts the timer.
        if (onClick != null && canClick) 
        {
            onClick.Invoke(gameObject);
            canClick = false;
            // Unscaled time keeps the throttle running while Time.timeScale is 0.
            lastClickTime = Time.unscaledTime;
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        OnExit();
    }

    #endregion


    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        // Assignment replaces any handler bound before rather than adding to it, and
        // OnBindEventDown works the same way.
        onClick = vd;
    }

    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    void Update()
    {
        if (!canClick)
        {
            // Re-arms only when more than _delay real seconds (0.2 by default) have passed since the
            // last accepted click.
            if (Time.unscaledTime - lastClickTime > _delay)
            {
                // Setting lastClickTime when re-arming has no effect on timing, since the value is
                // read only while canClick is false.
                lastClickTime = Time.unscaledTime;
                canClick = true;
            }
        }
    }



}
