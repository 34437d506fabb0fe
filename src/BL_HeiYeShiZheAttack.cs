/*
 * Runs an attack phase for a boss whose data comes from its own config reader, driven each frame
 * by OnUpdatePosition. Activation resets per-run state and picks the fury or stand animation from
 * the health ratio. Each frame the boss is lerped along the keyframe list chosen by health.
 * Reaching segment 1 spawns a randomly chosen attack item, and below 40% health segment 2 can
 * spawn a second one. After the last segment the boss holds, then ActivityLogic hands it to a
 * follow-up logic chosen by weighted random draw.
 */
using UnityEngine;
using System.Collections.Generic;

public class BL_HeiYeShiZheAttack : BossLogic
{
    protected const string TAG = "BossAtk";

    /// <summary>
    /// Loaded in OnLogicInit from pBossLogicHeiYeShiZheAttackCfgReader by mLogicId. It supplies the
    /// durations, both keyframe lists, the attack actions and the follow-up logic table.
    /// </summary>
    protected BL_AttackData mData;
    protected int mCurrentActionId = 0;
    /// <summary>
    /// Segment index into the active keyframe list. The search starts here, so it only advances.
    /// The values 1 and 2 trigger the attacks.
    /// </summary>
    private int mCurrentIndex = 0;
    protected float mAttackTimePass = 0;
    protected Timer AttackTimer;
    private List<TrapStabObsBase> mAttackItemList = new List<TrapStabObsBase>();
    /// <summary>
    /// One random draw per activation for each attack slot, so the chosen action does not change
    /// from frame to frame.
    /// </summary>
    private bool mIsRandomNum = false;
    private bool mIsecondRandomNum = false;
    int index;   //随机变量
    int SecondIndex;
    /// <summary>
    /// Separate from the base IsCreate. It is set true on activation and cleared when the idle
    /// effect is first created.
    /// </summary>
    public bool ISCreate;
    public BL_HeiYeShiZheAttack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicHeiYeShiZheAttackCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
        mLessDuration = mData.lessduration;
    }

    protected override void OnActive()
    {
        base.OnActive();


        // Clearing these fields lets a reactivated logic replay its keyframes, redraw its attacks
        // and recreate AttackTimer.
        mCurrentActionId = 0;
        mCurrentIndex = 0;
        mAttackTimePass = 0;
        AttackTimer = null;
        mIsRandomNum = false;
        mIsecondRandomNum = false;
        mAttackItemList.Clear();

        ISCreate = true;


        // Below 40% health, BossBloodState returns false, so the boss enters furious and gets its
        // idle effect once.
        if (!BossBloodState(0.4f))
        {
            PlayFuryRun();

            if (ISCreate && !HaveCreateIdleEffect)
            {
                ISCreate = false;
                CreateIdleEffect(mBoss.mId);
            }
        }
        else
        {
            PlayStand();
        }
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {

        base.OnUpdatePosition(originalPos, deltaTime);

        Vector3 position = mBoss.pMovePos;
        mTimePass += deltaTime;
        // Full health uses bossAtkActionList and low health uses bossLessBloodAtkActionList. The
        // choice is re-made each frame.
        List<AttackActionData> dataList = BossBloodState(0.4f) ? mData.bossAtkActionList : mData.bossLessBloodAtkActionList;
        // The keyframe walk lasts until the index reaches Count-2, the start of the final segment.
        // From then on the hold branch runs.
        if (mCurrentIndex < dataList.Count - 2)
        {
            for (int i = mCurrentIndex; i < dataList.Count - 1; i++)
            {
                if (mTimePass > dataList[i].timeKey && mTimePass < dataList[i + 1].timeKey)
                {
                    mCurrentIndex = i;
                    // Linear fraction between the two keys. With keys 2 and 4 and a time of 3, the
                    // factor is 0.5, so the boss is midway between the two local positions.
                    float lerpFactor = (mTimePass - dataList[mCurrentIndex].timeKey) / (dataList[mCurrentIndex + 1].timeKey - dataList[mCurrentIndex].timeKey);
                    position = Vector3.Lerp(dataList[mCurrentIndex].bossLocalPos, dataList[mCurrentIndex + 1].bossLocalPos, lerpFactor);
                    break;
                }
            }
        }
        else
        {
            // Low health uses mLessDuration as the hold limit. With a limit of 8 and a reset time
            // of 2, holding lasts until mTimePass reaches 6.
            float dur = BossBloodState(0.4f) ? mDuration : mLessDuration;
            if (mTimePass + mResetTime < dur)//间隔时长判断
            {
                if (!BossBloodState(0.4f))
                {
                    PlayFuryRun();

                    if (ISCreate && !HaveCreateIdleEffect)
                    {
                        ISCreate = false;
                        CreateIdleEffect(mBoss.mId);
                    }
                }
                else
                {
                    PlayStand();   //播放站立动作
                }
                // mAttackTimePass grows only while play is live for the running role with its boss
                // set, and not while it is reborn-returning or using Skill.
                if (!GameData.Instance.IsLose && RoleService.Instance.GetRunningRole().mMonsterBoss != null &&
                    !RoleService.Instance.GetRunningRole().isRebroningGoToRoad && !RoleService.Instance.GetRunningRole().Skill)
                {
                    mAttackTimePass += Time.deltaTime;
                }
            }
            else
            {
                // Called every frame after the hold. A draw that matches no entry leaves the boss
                // here to try again next frame.
                ActivityLogic();
            }
        }
        mBoss.pMovePos = position;


        // The first attack fires once: after that AttackTimer is non-null, and only OnActive
        // clears it.
        if (mCurrentIndex.Equals(1))
        {
            if (mIsRandomNum == false)
            {
                mIsRandomNum = true;
                index = RandomHelper.GetRandom(RANDOM_INDEX);

            }
            if (mData.atkActionList.Count > mCurrentActionId && AttackTimer == null)
            {
                if (!BossBloodState(0.4f))
                {
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null);
                    // The spawn x is snapped to -2.5, 0 or 2.5 from the role's x. The item sits at
                    // y 2, z -10 relative to the boss.
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
                else
                {
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null);
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
            }
        }

        // The second attack exists only when health is below 40%. Each raised pIsSecondAtk on
        // AttackTimer yields one spawn, after which the timer is reset to the second action's
        // waitForNext.
        if (mCurrentIndex.Equals(2))
        {
            if (!BossBloodState(0.4f))
            {
                if (mIsecondRandomNum == false)
                {
                    mIsecondRandomNum = true;
                    SecondIndex = RandomHelper.GetRandom(RANDOM_INDEX);
                }
                if (AttackTimer != null && AttackTimer.pIsSecondAtk == true)
                {
                    AttackTimer.pIsSecondAtk = false;
                    AttackTimer.SetTotalTime(mData.atkActionList[SecondIndex].waitForNext);
                    AttackTimer.Reset();
                    CreateAttackItem(mData.atkActionList[SecondIndex].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
            }
        }
    }

    private void ActivityLogic()
    {
        // A matching entry needs probabilityStart ≤ draw ≤ probabilityEnd. The loop stops at the
        // first hit, so overlapping ranges favour earlier entries.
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
    /// <summary>
    /// The attack animation plays now. After 0.5 seconds the attack effect plays and the item
    /// spawns under the boss at localPos, and it is added to mAttackItemList only if it has a
    /// TrapStabObsBase.
    /// </summary>
    private void CreateAttackItem(int atkItemId, Vector3 localPos)
    {
        PlayAttack();

        DelayTask.Wait(0.5f, delegate ()
   {

       CreateEffect(mBoss.mId,Vector3.zero);
       Transform asset = SpawnManager.Instance.SpawnItem(TAG, atkItemId, 5);
       asset.parent = mBoss.transform;
       asset.localPosition = localPos;
       TrapStabObsBase attackObstacle = asset.GetComponentInChildren<TrapStabObsBase>();
       if (null != attackObstacle)
       {
           attackObstacle.Init();
           mAttackItemList.Add(attackObstacle);
       }
   });


    }
}
