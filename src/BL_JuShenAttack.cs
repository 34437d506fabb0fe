/*
 * Runs an attack phase that starts the run animation and fires its first attack on the first
 * update, because mCurrentIndex starts at 0. The boss is then lerped along the keyframe list
 * chosen by health. Below 40% health it can fire a second attack at segment 2. Attack items spawn
 * immediately rather than after a delay. After the last segment the boss holds until mDuration,
 * then the boss is handed to a follow-up logic drawn by weighted random.
 */
using UnityEngine;
using System.Collections.Generic;

public class BL_JuShenAttack : BossLogic
{
    protected const string TAG = "BossAtk";

    /// <summary>
    /// Loaded in OnLogicInit from pBossLogicJuShenAttackCfgReader. The hold check reads only
    /// mDuration, even though mLessDuration is also copied.
    /// </summary>
    protected BL_AttackData mData;
    protected int mCurrentActionId = 0;
    /// <summary>
    /// Segment index into the active keyframe list, advanced only forward. The value 0 fires the
    /// first attack and 2 the second.
    /// </summary>
    private int mCurrentIndex = 0;
    protected float mAttackTimePass = 0;
    protected Timer AttackTimer;
    private List<TrapStabObsBase> mAttackItemList = new List<TrapStabObsBase>();
    /// <summary>
    /// Each flag keeps its random draw to once per activation.
    /// </summary>
    private bool mIsRandomNum = false;
    private bool mIsecondRandomNum = false;
    int index;   //随机变量
    int SecondIndex;
    public BL_JuShenAttack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicJuShenAttackCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
        mLessDuration = mData.lessduration;
    }

    protected override void OnActive()
    {
        base.OnActive();
        mCurrentActionId = 0;
        mCurrentIndex = 0;
        mIsRandomNum = false;
        mIsecondRandomNum = false;
        AttackTimer = null;
        mAttackTimePass = 0;
        mAttackItemList.Clear();
        // Uses the base class's IsCreate, the same flag PlayHurt checks before creating the idle
        // effect.
        IsCreate = true;

        // PlayRun returns early if the shared state is already Run.
        PlayRun();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {

        base.OnUpdatePosition(originalPos, deltaTime);

        Vector3 position = mBoss.pMovePos;
        mTimePass += deltaTime;
        // Re-chosen every frame, so a health drop mid-phase switches lists while mCurrentIndex is
        // kept.
        List<AttackActionData> dataList = BossBloodState(0.4f) ? mData.bossAtkActionList : mData.bossLessBloodAtkActionList;
        // Keyframe phase. With 4 keys, segments 0 and 1 lerp here, and once the index reaches 2
        // the hold branch takes over.
        if (mCurrentIndex < dataList.Count - 2)
        {
            for (int i = mCurrentIndex; i < dataList.Count - 1; i++)
            {
                if (mTimePass > dataList[i].timeKey && mTimePass < dataList[i + 1].timeKey)
                {
                    mCurrentIndex = i;
                    // With keys at 0.5 and 1.5 and a time of 0.75, the factor is 0.25, so the
                    // position is a quarter of the way from one local position to the next.
                    float lerpFactor = (mTimePass - dataList[mCurrentIndex].timeKey) / (dataList[mCurrentIndex + 1].timeKey - dataList[mCurrentIndex].timeKey);
                    position = Vector3.Lerp(dataList[mCurrentIndex].bossLocalPos, dataList[mCurrentIndex + 1].bossLocalPos, lerpFactor);
                    break;
                }
            }
        }
        else
        {
            // Hold phase. With a duration of 5 and a reset time of 1, it lasts until mTimePass
            // reaches 4. Below 40% health only the idle effect is created and the animation is
            // left as it is.
            if (mTimePass + mResetTime < mDuration)//间隔时长判断
            {
                if (!BossBloodState(0.4f))
                {
                    if (IsCreate && !HaveCreateIdleEffect)
                    {
                        IsCreate = false;
                        CreateIdleEffect(mBoss.mId);
                    }
                }
                else
                {
                    PlayStand();   //播放站立动作
                }
                if (!GameData.Instance.IsLose && RoleService.Instance.GetRunningRole().mMonsterBoss != null &&
                    !RoleService.Instance.GetRunningRole().isRebroningGoToRoad && !RoleService.Instance.GetRunningRole().Skill)
                {
                    mAttackTimePass += Time.deltaTime;
                }
            }
            else
            {
                // After the hold, each frame sets the animation from health and then draws a
                // follow-up logic. This repeats until a logicList range matches.
                if (!BossBloodState(0.4f))
                {
                    PlayFuryRun();

                    if (IsCreate && !HaveCreateIdleEffect)
                    {
                        IsCreate = false;
                        CreateIdleEffect(mBoss.mId);
                    }
                }
                else
                {
                    PlayStand();
                }
                ActivityLogic();
            }
        }
        mBoss.pMovePos = position;

        // mCurrentIndex is 0 from activation, so this fires on the first update, before any
        // keyframe match. AttackTimer then blocks any repeat.
        if (mCurrentIndex.Equals(0))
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
                    // The x coordinate is snapped to -2.5, 0 or 2.5. The item is placed at y 2, z
                    // 7 relative to the boss.
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, 7));
                }
                else
                {
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null);
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, 7));
                }
            }
        }

        // The second attack applies only below 40% health, once per pIsSecondAtk raised on
        // AttackTimer. The timer is retimed and reset before the spawn.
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
                    CreateAttackItem(mData.atkActionList[SecondIndex].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, 7));
                }
            }
        }
    }
    private void ActivityLogic()
    {
        // Inclusive range match on a single draw, stopping at the first entry that matches. A draw
        // of 250000 against ranges 0–299999 and 300000–999999 selects the first entry.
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

    private void CreateNextAtk(ParamTable table)
    {
        mCurrentActionId++;
    }
    /// <summary>
    /// Unlike a delayed spawn, the attack effect and item appear in the same frame the attack
    /// animation starts. The item is kept in mAttackItemList only when a TrapStabObsBase is found
    /// under it.
    /// </summary>
    private void CreateAttackItem(int atkItemId, Vector3 localPos)
    {
        PlayAttack();
        CreateEffect(mBoss.mId, Vector3.zero);
        Transform asset = SpawnManager.Instance.SpawnItem(TAG, atkItemId, 5);
        asset.parent = mBoss.transform;
        asset.localPosition = localPos;
        TrapStabObsBase attackObstacle = asset.GetComponentInChildren<TrapStabObsBase>();
        if (null != attackObstacle)
        {
            attackObstacle.Init();
            mAttackItemList.Add(attackObstacle);
        }
    }
}
