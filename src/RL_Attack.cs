/*
 * Drives the boss during a role attack. For resetTime seconds it eases toward the configured start
 * position. After that, each update raycasts from the attached obstacle toward the running role.
 * On a hit, the boss advances along negative z while the z gap exceeds attackDistance, and logic
 * time accrues once it is within range.
 */
using UnityEngine;

public class RL_Attack : BossLogic {

    protected RL_AttackData mData;

    public RL_Attack()
    {
        roleLogicType = ERoleLogicType.Attack;
    }

    protected override void OnActive()
    {
        base.OnActive();
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pRoleLogicAttackCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);


        //play reset pos
        mResetTimePass += deltaTime;

        if (mResetTimePass >= mResetTime)
        {
            //judge distance
            Vector3 dlt = RoleService.Instance.GetRunningRole().GetPos() - mAttachObstacle.transform.position;
            dlt.Normalize();
            // The ray is limited to layer 12 and 50 units. Without a hit, the boss neither moves
            // nor accrues time.
            if (Physics.Raycast(mAttachObstacle.transform.position, dlt, out mHit, 50f, 1 << 12))
            {
                float disZ = Misc.Abs(RoleService.Instance.GetRunningRole().GetPos().z - mAttachObstacle.transform.position.z);
                if (disZ > mData.attackDistance)
                {

                    Vector3 pos = mBoss.pMovePos;
                    // Moves 10 units per second, so a 0.02 s frame moves 0.2 units.
                    pos.z -= 10f * deltaTime;
                    mBoss.pMovePos = pos;
                }
                else//move back to start positon
                {
                    // Logic time advances only while the boss is within attack distance.
                    mTimePass += deltaTime;
                    if (mTimePass+mResetTime < mDuration)
                    {
                        Logger.Log("Taunt");
                    }
                }
            }
        }
        else
        {
            // Uses the same easing as the stand logic, from the current position toward mStartPos.
            mBoss.pMovePos = Vector3.Lerp(mBoss.pMovePos, mStartPos, mResetTimePass / mResetTime);
        }
    }
}
