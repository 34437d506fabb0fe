using UnityEngine;

/// <summary>
/// Old pause page: play pauses while it shows. ContinueBtn resumes through the HUD's countdown;
/// BackMapBtn leaves the run for the main menu.
/// </summary>
public class DLPausePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("ContinueBtn").OnBindEventClick(OnContinueClick);
        GetElement<UIButton>("BackMapBtn").OnBindEventClick(OnBackMapClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        TimeManager.Instance.GamePause();
    }

    private void OnContinueClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
        DLGamePanel game = GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();
        if (game != null)
        {
            game.StartNumFlash();
        }
        else
        {
            TimeManager.Instance.GameResume();
        }
    }

    private void OnBackMapClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
        TimeManager.Instance.GameResume();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }
}
