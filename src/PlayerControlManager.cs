/*
 * Singleton system that turns a left-button drag, and on Android the first touch, into one swipe
 * gesture per press: Up, Down, Left or Right. A press is tracked from its start point until its
 * offset passes a threshold. Then the gesture is stored and sent to every registered IGesture
 * listener, and tracking stops until the next press. Nothing happens until SetControllable(true).
 * Listeners unregistered during a notification are removed once the notification loop has
 * finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControlManager : SystemBase
{
    static object mLock = new object();
    static PlayerControlManager mInstance = null;
    public EGestureType pGesture { get { return gesture; } set { gesture = value; } }
    bool bControllable = false;//false = uncontrollable
    /// <summary>
    /// True when no press is being tracked or the current press already produced its gesture; it
    /// blocks further gestures from that press.
    /// </summary>
    bool handledFingerMoveInput = true;

    float fTouchBeganPosX;
    float fTouchBeganPosY;
    Vector3 mousePos;
    /// <summary>
    /// These initial values are overwritten in OnInit (35 and 25), so the thresholds in effect are
    /// the OnInit ones.
    /// </summary>
    float fFingerMoveThreshold = 130.0f;
    float fFingerMoveUpThreshold = 35.0f;
    EGestureType gesture;
    List<IGesture> mNotifyList = new List<IGesture>();
    /// <summary>
    /// Set only while listeners are being called; UnRegisterNotify checks it to defer removals.
    /// </summary>
    bool mLockNotify = false;
    List<IGesture> mPendingDelList = new List<IGesture>();
    Vector3 RolePos;

    public PlayerControlManager():
        base()
    {
    }

    public static PlayerControlManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new PlayerControlManager();
                }
                return mInstance;
            }
        }
    }

    public void SetControllable(bool control)
    {
        bControllable = control;
    }

    protected override void OnInit()
    {
        base.OnInit();
        fFingerMoveThreshold = 35;
        fFingerMoveUpThreshold = 25;
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        UpdataInput();
    }

    void UpdataInput()
    {
        if (bControllable)
        {

            if (Input.GetMouseButtonDown(0))
            {
                // The start point and gesture are reset only if the previous press was resolved;
                // otherwise the old start point is kept.
                if (handledFingerMoveInput)
                {
                    fTouchBeganPosX = Input.mousePosition.x;
                    fTouchBeganPosY = Input.mousePosition.y;
                    gesture = EGestureType.None;
                }
                handledFingerMoveInput = false;
            }

            if (Input.GetMouseButton(0) && handledFingerMoveInput == false)
            {
                float distX = Input.mousePosition.x - fTouchBeganPosX;
                float distY = Input.mousePosition.y - fTouchBeganPosY;
                // A drag is taken as Down whenever it moves downward and its vertical part is
                // larger in pixels; for example distX 10, distY -40 passes, and -40 < -35 fires
                // Down.
                if ((distY < 0) && (Misc.Abs(distX) < Misc.Abs(distY)))
                {
                    if (distY < -(fFingerMoveThreshold))
                    {
                        handledFingerMoveInput = true;
                        gesture = EGestureType.Down;
                        NotifyGestureType();
                    }
                }
                else if ((Misc.Abs(distX)) * Screen.height >= (Misc.Abs(distY) * Screen.width))
                {
                    if (distX < -(fFingerMoveThreshold))
                    {
                        handledFingerMoveInput = true;
                        gesture = EGestureType.Left;
                        NotifyGestureType();
                    }
                    else
                        if (distX > fFingerMoveThreshold)
                        {
                            handledFingerMoveInput = true;
                            gesture = EGestureType.Right;
                            NotifyGestureType();
                        }
                }
                else
                {
                    // Up uses its own smaller threshold, so upward swipes fire after a shorter
                    // drag than the other directions.
                    if (distY > fFingerMoveUpThreshold)
                    {
                        handledFingerMoveInput = true;
                        gesture = EGestureType.Up;
                        NotifyGestureType();
                    }
                }
            }

            // Releasing ends tracking; a press that never crossed a threshold yields no gesture.
            if (Input.GetMouseButtonUp(0))
            {
                handledFingerMoveInput = true;
            }

            // This touch path runs after the mouse path in the same frame and keeps its own start
            // point. Its horizontal test compares raw pixel distances without the aspect scaling
            // used above.
            if (Application.platform == RuntimePlatform.Android)
            {
                if ((Input.touchCount > 0))
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        // A new touch always restarts tracking, even if the previous one was never
                        // resolved.
                        handledFingerMoveInput = false;
                        fTouchBeganPosX = touch.position.x;
                        fTouchBeganPosY = touch.position.y;
                    }

                    if (handledFingerMoveInput == false)
                    {
                        float distX = touch.position.x - fTouchBeganPosX;
                        float distY = touch.position.y - fTouchBeganPosY;
                        if ((distY < 0) && (Misc.Abs(distX) < Misc.Abs(distY)))
                        {
                            if (distY < -(fFingerMoveThreshold))
                            {
                                handledFingerMoveInput = true;
                                gesture = EGestureType.Down;
                                NotifyGestureType();
                            }
                        }
                        else if ((Misc.Abs(distX)) >= (Misc.Abs(distY)))
                        {
                            if (distX < -(fFingerMoveThreshold))
                            {
                                handledFingerMoveInput = true;
                                gesture = EGestureType.Left;
                                NotifyGestureType();
                            }
                            else
                                if (distX > fFingerMoveThreshold)
                                {
                                    handledFingerMoveInput = true;
                                    gesture = EGestureType.Right;
                                    NotifyGestureType();
                                }
                        }
                        else
                        {
                            if (distY > fFingerMoveUpThreshold)
                            {
                                handledFingerMoveInput = true;
                                gesture = EGestureType.Up;
                                NotifyGestureType();
                            }
                        }
                    }
                }
                else
                {
                    // With no touches present, tracking ends, just as a mouse release does.
                    handledFingerMoveInput = true;
                }
            }
        }
    }

    void NotifyGestureType()
    {
        // None is never sent, so listeners only see real directions.
        if (gesture != EGestureType.None)
        {
            // Listener removals requested inside onDoGesture are queued until EndNotify, so the
            // index loop over mNotifyList is not disturbed.
            BeginNotify();
            for (int i = 0; i < mNotifyList.Count; i++)
            {
                mNotifyList[i].onDoGesture(gesture);
            }
            EndNotify();
        }
    }

    public void RegisterNotify(IGesture notify)
    {
        // Registration is immediate even during notification; because the loop rereads Count, a
        // listener added there is called in the same pass.
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    public void UnRegisterNotify(IGesture notify)
    {
        // While notifying, removal is queued instead; a duplicate request is stored once.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
            {
                mPendingDelList.Add(notify);
            }
        }

    }

    void BeginNotify()
    {
        mLockNotify = true;
    }

    void EndNotify()
    {
        // The flag is cleared before queued removals are applied, so later UnRegisterNotify calls
        // act directly again.
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }

            mPendingDelList.Clear();
        }
    }
}
