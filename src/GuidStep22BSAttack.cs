/*
 * Tutorial step 22 shows the guide panel, then after a 3.5-unit timer highlights the attack button
 * and pauses the game. Unlike step 21, Finished also posts a GuideCheck message carrying
 * NextGuideID (5), which lets the guide flow go on to that step.
 */
using UnityEngine;

public class GuidStep22BSAttack : GuideBase
{
    UIButton AtkButton;
    public GuidStep22BSAttack(UIButton AtkButton)
    {
        GuideID = 22;
        GroupID = 1;
        NextGuideID = 5;
        this.AtkButton = AtkButton;
    }
    public override void Start()
    {
        base.Start();
        ShowPanel<GuidePanel>();
        mTimer = Timer.CreateTimer(3.5f, OnTimerFinish);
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
        ShowPanel<GuidePanel>().StartStep22(AtkButton.gameObject);
        TimeManager.Instance.GamePause();
    }

    public override void Finished()
    {
        base.Finished();
        TimeManager.Instance.GameResume();
        HidePanel<GuidePanel>();
        // The message is sent after the game resumes and the panel hides, so the next step starts
        // unpaused.
        SingletonNoMono<MessageCenter>.Instance.Run(BindingDataBase.ClassType.GuideCheck.ToString(), NextGuideID);
    }
}
