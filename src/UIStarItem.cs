using UnityEngine;
using UGUI;

/// <summary>
/// A star of the old win screen; showing it replays its tween when the prefab has one.
/// </summary>
public class UIStarItem : UIElement
{
    private UITweenerBase m_Tween;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Tween = GetComponent<UITweenerBase>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        PlayTweener(m_Tween);
    }
}
