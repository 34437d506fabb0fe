/*
 * A small popup whose text shows the recharge total in whole units. Its confirm button replaces
 * the main menu with the event page.
 */
using UnityEngine;

/// <summary>
/// The main menu's event popup: the amount recharged so far, a button to the event page
/// (TDEventPanel) and a close button.
/// </summary>
public class TDEventPopup : UIBoxBase
{
    private UIText m_Text;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        m_Text = GetElement<UIText>("Content/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
        m_Text.SetText(string.Format("累计充值 {0}元", DataCenter.Instance.PlayerData.TDAmount / 100));
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        TDMainPanel main = GameStateManager.Instance.pCurrentGS.GetUIPage<TDMainPanel>();
        // The main panel is passed as the event page's previous panel, so the page's Back shows it
        // again.
        TDEventPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEventPanel>(null, main);
        if (panel != null)
        {
            // The main menu is hidden only when the event page was created. Otherwise the popup is
            // gone and the menu stays.
            if (main != null)
            {
                main.Hide();
            }
            panel.Show();
        }
    }
}
