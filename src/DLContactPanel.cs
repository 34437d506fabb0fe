using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Old contact form for a physical prize: shows the prize and asks for a phone number. BtnSure
/// accepts a valid number (UIManager.IsPhoneNum) and reports true; BtnClose reports false.
/// </summary>
public class DLContactPanel : UIBoxBase
{
    private int m_PropId;
    private Action<bool> m_Action;
    private UIImage m_Icon;
    private InputField m_Input;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Icon = GetElement<UIImage>("Content/Icon");
        m_Input = transform.Find("InputField").GetComponent<InputField>();
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
    }

    /// <summary>
    /// propId: the prize; action: told whether a number was given; type: the activity page that
    /// awarded it (not needed here).
    /// </summary>
    public void Setdata(int propId, Action<bool> action, int type)
    {
        m_PropId = propId;
        m_Action = action;
    }

    protected override void OnShow()
    {
        base.OnShow();
        m_Input.text = string.Empty;
        m_Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/DLActiviyPanel/{0}", m_PropId)));
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        string phone = m_Input.text ?? string.Empty;
        if (!UIManager.Instance.IsPhoneNum(phone))
        {
            DLTipPanel tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(new TipData(EnumDataDef.TipType.Confirm, "请输入正确的手机号码"));
            if (tip != null)
            {
                tip.Show();
            }
            return;
        }
        Close(true);
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Close(false);
    }

    private void Close(bool done)
    {
        Action<bool> action = m_Action;
        m_Action = null;
        Hide();
        if (action != null)
        {
            action(done);
        }
    }
}
