/*
 * Keeps a boss standing. Init loads the stand config and plays the stand animation. Each update
 * then eases the position toward the configured start for resetTime seconds. Only after that does
 * it count logic time, and once time plus reset time reaches the duration it picks the next logic
 * by a random roll against inclusive probability ranges.
 */
using UnityEngine;

public class BL_Stand : BossLogic {

    protected BL_StandData mData;

    public BL_Stand()
    {
        mLogicType = EBossLogicType.Stand;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicStandCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        PlayStand();

    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        //play reset pos
        mResetTimePass += deltaTime;

        // A resetTime of 0 skips the lerp at once, so its division never sees zero.
        if (mResetTimePass >= mResetTime)
        {
            mTimePass += deltaTime;
            //calculate next logic
            if (mTimePass + mResetTime >= mDuration)
            {
                {
                    //caulate logic
                    int roll = RandomHelper.GetRandom(RANDOM_RANGE);
                    for (int i = 0; i < mData.logicList.Count; i++)
                    {
                        if (mData.logicList[i].probabilityStart <= roll && mData.logicList[i].probabilityEnd >= roll)
                        {
                            mBoss.ActivityLogic((EBossLogicType)mData.logicList[i].logicType, mData.logicList[i].logicId);
                            break;
                        }
                    }

                }

            }
        }
        else
        {
            // The factor rises from 0 to 1 while starting from the current position each frame, so
            // the approach is faster than linear.
            mBoss.pMovePos = Vector3.Lerp(mBoss.pMovePos, mStartPos, mResetTimePass / mResetTime);
        }
    }
}
