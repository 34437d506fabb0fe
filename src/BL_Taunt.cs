/*
 * Runs a taunt phase, driven each frame by OnUpdatePosition. On activation it flags early passes
 * and raises a guide check. For mResetTime seconds it eases the boss toward mStartPos. It then
 * advances the boss along z until the role is within tauntDistance, provided the raycast to the
 * role hits. Close-range time is counted until mDuration, after which a follow-up logic is drawn
 * from logicList.
 */
using UnityEngine;

public class BL_Taunt : BossLogic
{
    protected BL_TauntData mData;

    public BL_Taunt()
    {
        mLogicType = EBossLogicType.Taunt;
    }

    protected override void OnActive()
    {
        base.OnActive();

        //新手引导 BOSS出现   

        int curPass = DataCenter.Instance.PassData.curGamePass;
        // Only for passes below 3 is IsBossComeUp set.
        if (curPass < 3)
        {
            DataCenter.Instance.IsBossComeUp = true;
        }
        // The guide check message is sent only while entry 1 of GuideGroup is 0.
        if (DataCenter.Instance.PlayerData.GuideGroup[1] == 0)
        {
            SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), 22);
        }
    }


    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        
        mData = CfgCollectorManager.Instance.pBossLogicTauntCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        
        base.OnUpdatePosition(originalPos, deltaTime);

        mResetTimePass += deltaTime;
        if (mResetTimePass < mResetTime)
        {
            // Each frame lerps from the current position, not the original one, so with a growing
            // factor the boss reaches mStartPos before the window ends. If mResetTime is 0 this
            // branch is skipped.
            mBoss.pMovePos = Vector3.Lerp(mBoss.pMovePos, mStartPos, mResetTimePass / mResetTime);
        }
        else
        {
            Vector3 dir = RoleService.Instance.GetRunningRole().GetPos() - mAttachObstacle.transform.position;
            dir.Normalize();
            // If the raycast misses, nothing runs this frame, so the boss neither moves nor counts
            // taunt time.
            if (Physics.Raycast(mAttachObstacle.transform.position, dir, out mHit, 50, 4096))
            {
                float distance = Misc.Abs(RoleService.Instance.GetRunningRole().GetPos().z - mAttachObstacle.transform.position.z);
                // Only the z gap counts, ignoring x and y. Beyond tauntDistance the boss moves at
                // -10 units per second along z, for example -0.5 at a deltaTime of 0.05.
                if (distance > mData.tauntDistance)
                {
                    Vector3 destPos = mBoss.pMovePos;
                    Vector3 speed = new Vector3(0f, 0f, -10f);
                    destPos = destPos + speed * deltaTime;
                    mBoss.pMovePos = destPos;
                }
                else
                {
                    // mTimePass grows only within range. With a duration of 6 and a reset time of
                    // 1, the boss stands for 5 seconds of close-range time before a follow-up
                    // logic is drawn.
                    mTimePass += deltaTime;
                    if (mTimePass + mResetTime < mDuration)
                    {
                        Logger.Log("Taunt");
                        PlayStand();  //播放站立动作
                    }
                    else
                    {
                        int random = RandomHelper.GetRandom(RANDOM_RANGE);
                        for (int i = 0; i < mData.logicList.Count; i++)
                        {
                            if (mData.logicList[i].probabilityStart <= random && mData.logicList[i].probabilityEnd >= random)
                            {
                                mBoss.ActivityLogic((EBossLogicType)(mData.logicList[i].logicType), mData.logicList[i].logicId);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
