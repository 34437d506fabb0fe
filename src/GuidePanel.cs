using System;
using UnityEngine;

/// <summary>
/// Guide overlay: points at one button; a click on that button runs the button's own handler and
/// then the guide's callback.
/// </summary>
public class GuidePanel : UIBoxBase
{
    private UIButton mTarget = null;
    private UIButton.VoidDelegate mTargetClick = null;
    private Action mOnClick = null;

    /// <summary>
    /// Boss attack guide 21: the fight button; the click ends the running guide.
    /// </summary>
    public void StartStep21(GameObject target)
    {
        ShowStep(target, FinishCurrentGuide);
    }

    /// <summary>
    /// Boss attack guide 22, as 21.
    /// </summary>
    public void StartStep22(GameObject target)
    {
        ShowStep(target, FinishCurrentGuide);
    }

    /// <summary>
    /// Points at target; its next click also runs onClick.
    /// </summary>
    public void ShowStep(GameObject target, Action onClick)
    {
        Release();
        mOnClick = onClick;
        mTarget = target != null ? target.GetComponent<UIButton>() : null;
        if (mTarget == null)
        {
            return;
        }
        mTargetClick = mTarget.onClick;
        mTarget.onClick = OnTargetClick;
    }

    protected override void OnHide()
    {
        base.OnHide();
        Release();
    }

    private void OnTargetClick(GameObject go)
    {
        Action onClick = mOnClick;
        UIButton.VoidDelegate targetClick = mTargetClick;
        Release();
        if (targetClick != null)
        {
            targetClick(go);
        }
        if (onClick != null)
        {
            onClick();
        }
    }

    // Gives the button its own handler back.
    private void Release()
    {
        if (mTarget != null && mTarget.onClick == (UIButton.VoidDelegate)OnTargetClick)
        {
            mTarget.onClick = mTargetClick;
        }
        mTarget = null;
        mTargetClick = null;
        mOnClick = null;
    }

    private static void FinishCurrentGuide()
    {
        GuideBase guide = GuideManager.Instance.pCurGuide;
        if (guide != null)
        {
            guide.Finished();
        }
    }
}
