/*
 * Shows a confirm dialog built from TipData text, with a cancel button shown only for
 * ConfirmCancle. Confirm runs OnTipConfirm and then the TipData action, and cancel runs neither.
 * OnHide clears OnTipConfirm, so callers set it after each show.
 */
using UnityEngine;

/// <summary>
/// Old confirm dialog: the TipData text with a confirm button and, for ConfirmCancle, a cancel
/// button. Callers set OnTipConfirm after showing it.
/// </summary>
public class DLTipPanel : UIBoxBase
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate OnTipConfirm;

    private TipData m_Data;
    private UIText m_Text;
    private UIButton m_BtnCancel;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Text = GetElement<UIText>("Content/Text");
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        m_BtnCancel = GetElement<UIButton>("BtnCancel");
        m_BtnCancel.OnBindEventClick(OnBtnCancelClick);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        TipData tip = data as TipData;
        // Data that is not a TipData keeps the previous m_Data.
        if (tip != null)
        {
            m_Data = tip;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // With no TipData yet, the text and the cancel button keep their last state.
        if (m_Data == null)
            return;
        m_Text.SetText(m_Data.Content);
        if (m_Data.type == EnumDataDef.TipType.ConfirmCancle)
            m_BtnCancel.Show();
        else
            m_BtnCancel.Hide();
    }

    protected override void OnHide()
    {
        base.OnHide();
        OnTipConfirm = null;
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        // Both handlers are copied before Hide because OnHide clears OnTipConfirm. Without the
        // copy, the confirm handler would never run.
        VoidDelegate confirm = OnTipConfirm;
        System.Action action = m_Data != null ? m_Data.action : null;
        Hide();
        if (confirm != null)
        {
            confirm(go);
        }
        if (action != null)
        {
            action();
        }
    }

    private void OnBtnCancelClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        // Cancel only hides the dialog, and the OnHide call clears OnTipConfirm.
        Hide();
    }
}
