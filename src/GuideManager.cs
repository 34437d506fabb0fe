using System;

/// <summary>
/// Runs one guide step at a time and answers the "GuideCheck" message: 21 and 22 start the boss
/// attack guides on TDGamePanel's fight button.
/// </summary>
public class GuideManager : MonoSingleton<GuideManager>
{
    private GuideBase mCurGuide = null;
    private bool mRegistered = false;

    public GuideBase pCurGuide { get { return mCurGuide; } }

    /// <summary>
    /// Starts the step unless it is done or already running; it replaces another running step.
    /// </summary>
    public void StartGuide(GuideBase guide)
    {
        if (guide == null || (mCurGuide != null && mCurGuide.GuideID == guide.GuideID))
        {
            return;
        }
        if (DataCenter.Instance.PlayerData.FinishedGuides.Contains(guide.GuideID))
        {
            return;
        }
        mCurGuide = guide;
        guide.Start();
    }

    /// <summary>
    /// Called by GuideBase.Finished.
    /// </summary>
    public void OnGuideFinished(GuideBase guide)
    {
        if (mCurGuide == guide)
        {
            mCurGuide = null;
        }
    }

    /// <summary>
    /// Registers the GuideCheck handler with MessageCenter (once).
    /// </summary>
    public void RegisterGuideCheck()
    {
        if (mRegistered)
        {
            return;
        }
        mRegistered = true;
        SingletonNoMono<MessageCenter>.Instance.Register(BindingDataBase.ClassType.GuideCheck.ToString(), OnGuideCheck);
    }

    private void OnGuideCheck(object param)
    {
        int step = Convert.ToInt32(param);
        TDGamePanel gamePanel = UIManager.Instance.GetUIPage<TDGamePanel>();
        UIButton atkButton = gamePanel != null ? gamePanel.m_BtnFight : null;
        if (atkButton == null)
        {
            return;
        }
        switch (step)
        {
            case 21:
                StartGuide(new GuidStep21BSAttack(atkButton));
                break;
            case 22:
                StartGuide(new GuidStep22BSAttack(atkButton));
                break;
        }
    }

    void Update()
    {
        if (mCurGuide != null)
        {
            mCurGuide.Update(UnityEngine.Time.deltaTime);
        }
    }
}
