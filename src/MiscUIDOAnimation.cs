/*
 * Plays a press pop on a button: it snaps to 0.7 scale and tweens back to 1 over 0.1 seconds under
 * the shared id "1001".
 */
using UnityEngine;
using DG.Tweening;

public class MiscUIDOAnimation
{
    static string BtnId;

    ///<summary>
    ///描述：按钮弹出的动效
    /// </summary>
    public static void BtnDownAnimation(GameObject go) 
    {
        BtnId = "1001";
        go.transform.localScale = new Vector3(0.7f, 0.7f);
        go.transform.DOScale(Vector3.one, 0.1f).SetId(BtnId).OnComplete(HideTween);
    }

    static void HideTween()
    {
        // On completion, every completed tween with that shared id is killed.
        var tweens = DOTween.TweensById(BtnId);
        if (tweens == null) return;
        foreach (Tween t in tweens)
            if (t.IsComplete()) t.Kill();
    }
}
