/*
 * Tutorial step 21 shows the guide panel and starts a timer that only advances through OnUpdate.
 * When the timer fires, the panel highlights the attack button and the game pauses. Finished
 * resumes the game and hides the panel.
 */
using UnityEngine;

public class GuidStep21BSAttack : GuideBase
{
    UIButton AtkButton;
    public GuidStep21BSAttack(UIButton AtkButton)
    {
        GuideID = 21;
        GroupID = 1;
        NextGuideID = 22;
        this.AtkButton = AtkButton;
    }
    public override void Start()
    {
        base.Start();
        ShowPanel<GuidePanel>();
        // The timer counts the deltaTime values fed to it in OnUpdate, so it expires after 3 of
        // those units.
        mTimer = Timer.CreateTimer(3, OnTimerFinish);
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mTimer != null)
        {
            mTimer.Update(deltaTime);
        }
    }

    void OnTimerFinish(ParamTable table)
    {
        ShowPanel<GuidePanel>().StartStep21(AtkButton.gameObject);
        TimeManager.Instance.GamePause();
    }

    public override void Finished()
    {
        base.Finished();
        TimeManager.Instance.GameResume();
        HidePanel<GuidePanel>();
    }
}
