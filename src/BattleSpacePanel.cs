using UnityEngine;
using System.Collections;

/// <summary>
/// Old battle-space HUD: the resume countdown after a pause (StartNumFlash).
/// </summary>
public class BattleSpacePanel : UIBoxBase
{
    private Transform m_CountDown;
    private UIText m_CountText;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_CountDown = transform.Find("CountDown");
        m_CountText = GetElement<UIText>("CountDown/Text");
        m_CountDown.gameObject.SetActive(false);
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
}
