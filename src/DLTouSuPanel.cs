using UnityEngine;

/// <summary>
/// Old complaint page (投诉): the game's service contact text (SystemCaller.AboutInfo) and a close
/// button.
/// </summary>
public class DLTouSuPanel : UIBoxBase
{
    private UIText m_Text;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Text = GetElement<UIText>("Content/Text");
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        m_Text.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
    }
}
