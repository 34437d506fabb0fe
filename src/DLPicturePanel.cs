/*
 * Showing the panel stops the current background audio and plays the "background3" sound at the
 * main camera. It starts the title tween only when both the image and its PlayTween were found in
 * OnCreate. After six seconds a coroutine calls PopGiftPackage.
 */
using System.Collections;
using UnityEngine;

public class DLPicturePanel : UIBoxBase

{
    private UIImage imageTitle;
    private UGUI.PlayTween ptImageTitle;

    public DLPicturePanel()
    { }

    protected override void OnCreate()
    {
        base.OnCreate();
        this.imageTitle = this.GetElement<UIImage>("Picture/01");
        this.ptImageTitle = this.imageTitle.GetComponent<UGUI.PlayTween>();
    }

    protected override void OnShow()
    {
        base.OnShow();

        AudioManager.Instance.StopBackground();
        AudioManager.Instance.PlayAudio("background3", CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);

        //进入播放动画
        if (null != this.imageTitle && null != this.ptImageTitle)
        {
            this.ptImageTitle.Play(true);
        }

        // StartCoroutine runs on this MonoBehaviour, so every show starts its own six-second
        // timer, and deactivating the GameObject before the delay ends stops that timer.
        StartCoroutine(NextPanel(6f));
    }

    private IEnumerator NextPanel(float time)
    {
        yield return new WaitForSeconds(time);
        PopGiftPackage();
    }

    private void PopGiftPackage()
    { }

    private void OnNextStage()
    {
        Hide();
        GameStateManager.Instance.ChangeGS<GSGame>();
    }
}
