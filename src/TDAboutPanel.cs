/*
 * Shows a panel whose text is filled with the system's about information each time it appears. Its
 * close button plays a click sound, hides the panel and reopens the settings panel.
 */
using UnityEngine;
using EnumDataDef;

public class TDAboutPanel : UIBoxBase {
    private UIText m_Info;

    protected override void OnCreate() {
        base.OnCreate();
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        m_Info = GetElement<UIText>("Info");
    }
    protected override void OnShow() {
        base.OnShow();
        m_Info.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
    }

    protected override void OnHide() {
        base.OnHide();
    }

    private void OnBtnCloseClick(GameObject go) {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0);
        this.Hide();
        // The settings panel is created or fetched from the current game state and shown only if
        // it comes back non-null.
        TDSettingPanel settingPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSettingPanel>();
        if (settingPanel != null) {
            settingPanel.Show();
        }

    }
}
