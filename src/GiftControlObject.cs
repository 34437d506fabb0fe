using UnityEngine;

/// <summary>
/// Display of a gift-pack panel (RolePackagePanel): the pack name, the pay info and buttons, the
/// button effect, and the close button that appears after a short delay.
/// </summary>
public class GiftControlObject
{
    private const string BUTTON_EFFECT_PATH = "Prefabs/DLEffects/biankuang_FX2";
    private const float CANCEL_DELAY = 1.5f;

    public UIImage GiftBG;
    public UIImage BGTitle;
    public UIImage PayInfo;
    public UIImage InfoDetail;
    public UIImage ButtonInfo;
    public UIImage LinquBtnSpace;
    public UIButton SureBtn;
    public UIButton CancelBtn;
    public UIText TXTID;
    public Transform EffectTf;
    public Transform EffectTf2;
    public Transform EffectTf3;
    public Transform EffectTf_Btn;
    public Transform EffectTf_Bg;
    public int EffectTfID;

    private UIBoxBase mPanel;
    private float mShowTime;

    /// <summary>
    /// Binds to the panel and shows the current pack (GiftManager.giftState).
    /// </summary>
    public void Init(UIBoxBase panel)
    {
        mPanel = panel;
        mShowTime = 0f;
        if (TXTID != null)
        {
            TXTID.SetText(MonoSingleton<GiftManager>.Instance.giftState.ToString());
        }
        if (CancelBtn != null)
        {
            CancelBtn.Hide();
        }
    }

    public void StartEffect()
    {
        if (EffectTf_Btn == null)
        {
            return;
        }
        EffectSometing effect = MiscUIAnimationManager.Instance.PlayEffect(EffectTf_Btn, BUTTON_EFFECT_PATH, Vector3.zero, mPanel, true);
        EffectTfID = effect.EffectID;
    }

    /// <summary>
    /// Shows the pay info and the buy button.
    /// </summary>
    public void PayInfoWithButtonControl()
    {
        if (PayInfo != null)
        {
            PayInfo.Show();
        }
        if (ButtonInfo != null)
        {
            ButtonInfo.Show();
        }
        if (SureBtn != null)
        {
            SureBtn.Show();
        }
    }

    public void StopEffect()
    {
        if (EffectTfID != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(EffectTfID);
        }
    }

    /// <summary>
    /// Called every frame: the close button appears CANCEL_DELAY seconds after the pack opened.
    /// </summary>
    public void TimeControl()
    {
        if (CancelBtn == null || CancelBtn.pIsShow)
        {
            return;
        }
        mShowTime += Time.unscaledDeltaTime;
        if (mShowTime >= CANCEL_DELAY)
        {
            CancelBtn.Show();
        }
    }
}
