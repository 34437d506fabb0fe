using UnityEngine;
using System.Collections;

/// <summary>
/// Old in-run HUD: a pause button, the resume countdown (StartNumFlash) and the egg gift button,
/// which GetGift removes once its gift has been taken.
/// </summary>
public class DLGamePanel : UIBoxBase
{
    private Transform m_CountDown;
    private UIText m_CountText;
    private Transform m_Egg;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("PauseBtn").OnBindEventClick(OnPauseClick);
        m_CountDown = transform.Find("CountDown");
        m_CountText = GetElement<UIText>("CountDown/Text");
        m_Egg = transform.Find("Egg");
        m_CountDown.gameObject.SetActive(false);
    }

    /// <summary>
    /// The egg gift was taken: its button goes away.
    /// </summary>
    public void GetGift()
    {
        m_Egg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts 3, 2, 1 in real time, then resumes play.
    /// </summary>
    public override void StartNumFlash()
    {
        base.StartNumFlash();
        if (!gameObject.activeInHierarchy)
        {
            Show();
        }
        StopAllCoroutines();
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        m_CountDown.gameObject.SetActive(true);
        for (int i = 3; i > 0; i--)
        {
            m_CountText.SetText(i.ToString());
            yield return new WaitForSecondsRealtime(1f);
        }
        m_CountDown.gameObject.SetActive(false);
        TimeManager.Instance.GameResume();
    }

    private void OnPauseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        DLPausePanel pause = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPausePanel>();
        if (pause != null)
        {
            pause.Show();
        }
    }
}
