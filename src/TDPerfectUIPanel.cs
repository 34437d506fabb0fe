/*
 * Shows one of three randomly picked sprites and replays a position tween from its start on each
 * PlayAnimation call; OnCreate must run first to bind the image and tween.
 */
using UnityEngine;
using UGUI;
using DG.Tweening;

public class TDPerfectUIPanel : UIBoxBase
{
    UITweenPosition TweenPos;
    UIImage Picture;
    public TDPerfectUIPanel()
    {
    }
    protected override void OnCreate()
    {
        base.OnCreate();

        Picture = GetElement<UIImage>("Image");

        TweenPos = base.transform.Find("Image").GetComponent<UITweenPosition>();
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    public void PlayAnimation()
    {
        // Integer Random.Range excludes its upper bound, so picID is 1, 2 or 3.
        int picID = UnityEngine.Random.Range(1, 4);

        Picture.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TDPerfectUI/Perfect_" + picID));
        Picture.ResetSize();

        TweenPos.ResetToBeginning();
        TweenPos.PlayForward();
    }


    protected override void OnHide()
    {
        base.OnHide();
    }
}
