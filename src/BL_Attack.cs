/*
 * Drives a boss through one attack phase, driven each frame by OnUpdatePosition. On activation it
 * resets its per-run state and picks an animation from the boss's health ratio. Each frame it
 * moves the boss between the configured keyframes and fires a randomly chosen attack item at the
 * second segment. Below 40% health it can fire a second attack at the third segment. After the
 * last segment it holds the boss in place, then ActivityLogic hands the boss to a follow-up logic
 * chosen by weighted random draw.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BL_Attack : BossLogic
{
    protected const string TAG = "BossAtk";

    /// <summary>
    /// Config row looked up by mLogicId in OnLogicInit. It holds the two keyframe lists (full
    /// health and low health), the attack actions indexed by the random draws, and the follow-up
    /// logic table.
    /// </summary>
    protected BL_AttackData mData;
    protected int mCurrentActionId = 0;
    /// <summary>
    /// Keyframe segment the boss is in. The loop below only searches from this value upward, so it
    /// never moves backwards. Segment 1 fires the first attack and segment 2 the second.
    /// </summary>
    private int mCurrentIndex = 0;
    protected float mAttackTimePass = 0;
    protected Timer AttackTimer;
    private List<TrapStabObsBase> mAttackItemList = new List<TrapStabObsBase>();
    /// <summary>
    /// Each flag makes its random draw happen once per activation, so the chosen attack stays fixed
    /// while the boss is in that segment.
    /// </summary>
    private bool mIsRandomNum = false;
    private bool mIsecondRandomNum = false;
    int index;   //随机变量
    int SecondIndex;
    /// <summary>
    /// This class's own flag, distinct from the base class's IsCreate that PlayHurt checks.
    /// Together with HaveCreateIdleEffect it limits idle-effect creation to once.
    /// </summary>
    public bool ISCreate;
    public BL_Attack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicAttackCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
        mLessDuration = mData.lessduration;
    }

    protected override void OnActive()
    {
        base.OnActive();
        // Every per-run field is reset here, so a reactivation starts the keyframe walk, the
        // random draws and the attack timer from scratch.
        mCurrentActionId = 0;
        mCurrentIndex = 0;
        mAttackTimePass = 0;
        AttackTimer = null;
        mIsRandomNum = false;
        mIsecondRandomNum = false;
        mAttackItemList.Clear();

        ISCreate = true;


        // BossBloodState is false below 40% health, so a weakened boss enters with the fury
        // animation and its idle effect.
        if (!BossBloodState(0.4f))
        {
            PlayFuryRun();

            if (ISCreate&&!HaveCreateIdleEffect)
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
        // The list is chosen again every frame, so a health drop below 40% mid-phase switches
        // lists while mCurrentIndex is kept.
        List<AttackActionData> dataList = BossBloodState(0.4f) ? mData.bossAtkActionList : mData.bossLessBloodAtkActionList;
        // Keyframe phase while the index is below Count-2. With keys at 0, 1 and 2 seconds (Count
        // 3), a time of 1.5 sets the index to 1, and the next frame falls into the hold branch.
        if (mCurrentIndex < dataList.Count - 2)
        {
            for (int i = mCurrentIndex; i < dataList.Count - 1; i++)
            {
                // Both comparisons are strict, so a time exactly on a key matches no segment and
                // the position stays unchanged for that frame.
                if (mTimePass > dataList[i].timeKey && mTimePass < dataList[i + 1].timeKey)
                {
                    mCurrentIndex = i;
                    // Fraction of the way through the segment. With keys 1 and 3 and a time of
                    // 1.5, the factor is 0.5/2 = 0.25.
                    float lerpFactor = (mTimePass - dataList[mCurrentIndex].timeKey) / (dataList[mCurrentIndex + 1].timeKey - dataList[mCurrentIndex].timeKey);
                    position = Vector3.Lerp(dataList[mCurrentIndex].bossLocalPos, dataList[mCurrentIndex + 1].bossLocalPos, lerpFactor);
                    break;
                }
            }
        }
        else
        {
            float dur = BossBloodState(0.4f) ? mDuration : mLessDuration;
            // Hold branch. With a duration of 6 and a reset time of 1, the boss holds until
            // mTimePass reaches 5, counted from activation.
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
                // Attack time only accrues while the game is not lost, the running role has a
                // boss, and the role is neither reborn-returning nor in Skill.
                if (!GameData.Instance.IsLose && RoleService.Instance.GetRunningRole().mMonsterBoss != null && 
                    !RoleService.Instance.GetRunningRole().isRebroningGoToRoad && !RoleService.Instance.GetRunningRole().Skill)
                {
                    mAttackTimePass += Time.deltaTime;
                }
            }
            else
            {
                // Runs every frame once the hold ends, until ActivityLogic finds a matching entry
                // and the boss switches logic.
                ActivityLogic();
            }
        }
        mBoss.pMovePos = position;


        // AttackTimer is null only until the first attack creates it, so the first attack fires
        // once per activation.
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
                    // The x coordinate is snapped by GetRolePosition to -2.5, 0 or 2.5 from the
                    // role's x. y and z are fixed, in the boss's local space.
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
                else
                {
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null);
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
            }
        }

        // The second attack applies only below 40% health. It fires while AttackTimer reports
        // pIsSecondAtk. Clearing that flag before spawning gives one spawn per raised flag, and
        // the timer is retimed to the second action's waitForNext.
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
        // Picks the first logicList entry whose inclusive start and end range contains the draw.
        // With ranges 0–499999 and 500000–999999, a draw of 700000 picks the second entry. If
        // nothing matches, the boss stays in this logic.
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

    IEnumerator GotoAttack()
    {
        yield return new WaitForSeconds(0.4f);

    }

    private void CreateNextAtk(ParamTable table)
    {
        mCurrentActionId++;
    }
    /// <summary>
    /// The attack animation starts at once, but the effect and the item spawn 0.5 seconds later
    /// inside the delegate. The item is parented to the boss at localPos, and it is initialised and
    /// tracked only if it carries a TrapStabObsBase.
    /// </summary>
    private void CreateAttackItem(int atkItemId, Vector3 localPos)
    {      
        PlayAttack();
        DelayTask.Wait(0.5f, delegate(){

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
