using UnityEngine;

/// <summary>
/// Old main menu, under which the daily card (DLCardPanel) pops up: BtnStart opens the role hub
/// (DLRushModPanel).
/// </summary>
public class DLMainMenuPanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnStart").OnBindEventClick(OnBtnStartClick);
    }

    private void OnBtnStartClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        DLRushModPanel hub = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
        if (hub != null)
        {
            Hide();
            hub.Show();
        }
    }
}
