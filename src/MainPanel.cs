using UnityEngine;

/// <summary>
/// Old main page, the one the role hub (DLRushModPanel) goes back to: BtnStart opens the hub again.
/// </summary>
public class MainPanel : UIBoxBase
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
