/*
 * Drives the attack phase of a boss made of several faces. OnActive resets the per-activation
 * state and shows an idle effect or a stand pose, depending on blood state. OnUpdatePosition runs
 * each frame: it advances mTimePass and moves the boss between the timed keyframes of one of two
 * action lists. Once those keyframes are used up, it idles until mTimePass plus mResetTime reaches
 * the phase length, then lets ActivityLogic hand control to another logic. Keyframe segments 2 and
 * 3 fire the first and second attacks, each using an atkActionList entry drawn at random once per
 * activation, and CreateAttackItem spawns each attack object under the boss half a second later.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BL_MoreFaceAttack : BossLogic
{
    /// <summary>
    /// Pool tag passed to SpawnManager when spawning attack objects.
    /// </summary>
    protected const string TAG = "BossAtk";

    //---caches
    protected BL_AttackData mData;
    protected int mCurrentActionId = 0;

    protected Timer AttackTimer = null;

    /// <summary>
    /// Attack items spawned during this activation; cleared in OnActive.
    /// </summary>
    List<TrapStabObsBase> mAttackItemList = new List<TrapStabObsBase>();

    private int mCurrentIndex = 0;

    /// <summary>
    /// Set once the first attack's random index has been drawn, so the draw happens once per
    /// activation.
    /// </summary>
    private bool mIsRandomNum = false;

    /// <summary>
    /// Same guard for the second attack's random index.
    /// </summary>
    private bool mIsecondRandomNum = false;

    private int index;

    private int SecondIndex;

    /// <summary>
    /// Guards the one-time move of every face to the middle in the low-blood branch.
    /// </summary>
    private bool mIsBeComeBig = false;

    private bool mCanCross = true;

    protected float mAttackTimePass;

    Role mRunningRole;

    public BL_MoreFaceAttack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mData = CfgCollectorManager.Instance.pBossLogicMoreFaceAttackCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
        mLessDuration = mData.lessduration;

    }

    protected override void OnActive()
    {
        base.OnActive();
        // Every per-activation flag and the timer are cleared here, because the same logic object
        // can be activated again.
        mCurrentActionId = 0;
        mCurrentIndex = 0;
        AttackTimer = null;
        mIsRandomNum = false;
        mAttackTimePass = 0;
        mIsecondRandomNum = false;
        mCanCross = true;

        mIsBeComeBig = false;
        IsCreate = true;
        mAttackItemList.Clear();

        mRunningRole = RoleService.Instance.GetRunningRole();
        if (!BossBloodState(0.5f))
        {
            if (IsCreate && !HaveCreateIdleEffect)
            {
                IsCreate = false;
                CreateIdleEffect(this.mBoss.mId);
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

        var moveLocalPos = mBoss.pMovePos;
        mTimePass += deltaTime;

        // The list is chosen every frame by BossBloodState(0.4f), so the boss can switch paths
        // mid-phase.
        var dataList = BossBloodState(0.4f) ? mData.bossAtkActionList : mData.bossLessBloodAtkActionList;

        // The search starts at mCurrentIndex and never goes back; once the index reaches Count - 2
        // the keyframes are done and the else branch runs.
        if (mCurrentIndex < dataList.Count - 2)
        {
            for (int i = mCurrentIndex; i < dataList.Count - 1; i++)
            {
                // Worked example: keys 0, 1, 2, 3 with mTimePass 1.5 give i = 1, sectionTime 1 and
                // sectionPass 0.5, so the boss sits halfway between keyframes 1 and 2. The strict
                // comparisons mean a time exactly on a key leaves pMovePos unchanged for that
                // frame.
                if (mTimePass > dataList[i].timeKey &&
                    mTimePass < dataList[i + 1].timeKey)
                {
                    mCurrentIndex = i;
                    var sectionTime = dataList[mCurrentIndex + 1].timeKey - dataList[mCurrentIndex].timeKey;
                    var sectionPass = (mTimePass - dataList[mCurrentIndex].timeKey) / sectionTime;
                    moveLocalPos = Vector3.Lerp(dataList[mCurrentIndex].bossLocalPos, dataList[mCurrentIndex + 1].bossLocalPos, sectionPass);

                    break;
                }
            }
        }
        else
        {

            // The phase length comes from mDuration or mLessDuration, depending on blood state.
            float lastTime = BossBloodState(0.5f) ? mDuration : mLessDuration;
            if (mTimePass + mResetTime < lastTime)
            {
               

              
                if (!BossBloodState(0.5f))
                {
                    if (IsCreate && !HaveCreateIdleEffect)
                    {
                        IsCreate = false;
                        CreateIdleEffect(this.mBoss.mId);
                    }
                }
                else
                {
                    PlayStand();
                }


                // The attack clock runs only while the game is not lost, the role has a boss, and
                // the role is neither reborning nor using a skill. It advances by Unity's frame
                // delta rather than the deltaTime argument.
                if (!GameData.Instance.IsLose && RoleService.Instance.GetRunningRole().mMonsterBoss != null && !RoleService.Instance.GetRunningRole().isRebroningGoToRoad && !RoleService.Instance.GetRunningRole().Skill)
                {
                    mAttackTimePass += Time.deltaTime;
                }

                if (mAttackTimePass > 0.95f && mCanCross)
                {
                }
            }
            else
            {

                
                if (!BossBloodState(0.5f))
                {
                    PlayFuryRun();

                    if (IsCreate && !HaveCreateIdleEffect)
                    {
                        IsCreate = false;
                        CreateIdleEffect(this.mBoss.mId);
                    }

                }
                else
                {
                    PlayStand();
                }


                // Called on every frame after the phase length is reached, until another logic
                // takes over.
                ActivityLogic();
            }

        }



        mBoss.pMovePos = moveLocalPos;

        if (BossBloodState(0.5f))
        {
            // Segment 2 launches the first attack; the AttackTimer null check limits it to one
            // launch per activation.
            if (mCurrentIndex.Equals(2))
            {
                if (!mIsRandomNum)
                {
                    mIsRandomNum = true;
                    //random
                    index = RandomHelper.GetRandom(RANDOM_INDEX);
                }

                if (mData.atkActionList.Count > mCurrentActionId && AttackTimer == null)
                {
                    var roleX = RoleService.Instance.GetRunningRole().GetPos().x;
                    // roleX is truncated toward zero before scaling, so x = -0.7 gives side 0 and
                    // picks faces[1], x = -1.2 gives -10 and picks faces[0], and x = 1.2 gives 10
                    // and picks faces[2].
                    var side = (int)roleX * 10;
                    var faces = FindObjectsOfType<MonsterSmallBossBase>();
                    if (side < 0)
                    {
                        faces[0].PlayAnimation(2);
                    }
                    else if (side == 0)
                    {
                        faces[1].PlayAnimation(2);
                    }
                    else if (side > 0)
                    {
                        faces[2].PlayAnimation(2);
                    }

                    // The timer lasts the chosen entry's waitForNext; segment 3 waits for its
                    // pIsSecondAtk flag before firing the follow-up.
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null, null);
                    // The attack is placed relative to the boss at the lane derived from the
                    // role's x, height 2, z -10.
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
            }
            else if (mCurrentIndex.Equals(3))
            {
                if (!mIsecondRandomNum)
                {
                    mIsecondRandomNum = true;
                    //random
                    SecondIndex = RandomHelper.GetRandom(RANDOM_INDEX);
                }
                if (AttackTimer != null && AttackTimer.pIsSecondAtk)
                {
                    // Clearing the flag first keeps the second attack from firing again on later
                    // frames, and the timer is re-armed with the second entry's wait time.
                    AttackTimer.pIsSecondAtk = false;
                    AttackTimer.SetTotalTime(mData.atkActionList[SecondIndex].waitForNext);
                    AttackTimer.Reset();

                     
                    var roleX = RoleService.Instance.GetRunningRole().GetPos().x;
                    var side = (int)roleX * 10;
                    var faces = FindObjectsOfType<MonsterSmallBossBase>();
                    if (side < 0)
                    {
                        faces[0].PlayAnimation(2);
                    }
                    else if (side == 0)
                    {
                        faces[1].PlayAnimation(2);
                    }
                    else if (side > 0)
                    {
                        faces[2].PlayAnimation(2);
                    }
                    CreateAttackItem(mData.atkActionList[SecondIndex].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }
            }

            else if (mCurrentIndex.Equals(4))
            {

            }
        }
        else
        {
            // In the low-blood branch the faces gather once, each moved by its array index.
            if (!mIsBeComeBig)
            {
                mIsBeComeBig = true;
                var faces = FindObjectsOfType<MonsterSmallBossBase>();
                for (int i = 0; i < faces.Count(); i++)
                {
                    faces[i].MoveToMiddlePosition(i);
                }
            }

            if (mCurrentIndex.Equals(2))
            {


                if (!mIsRandomNum)
                {
                    mIsRandomNum = true;
                    //random
                    index = RandomHelper.GetRandom(RANDOM_INDEX);
                }

                if (mData.atkActionList.Count > mCurrentActionId && AttackTimer == null)
                {
                    AttackTimer = Timer.CreateTimer(mData.atkActionList[index].waitForNext, null, null);
                    CreateAttackItem(mData.atkActionList[index].atkId, new Vector3(GetRolePosition(RoleService.Instance.GetRunningRole().GetPos().x), 2, -10));
                }

            }
            else if (mCurrentIndex.Equals(3))
            {


                if (!mIsecondRandomNum)
                {
                    mIsecondRandomNum = true;
                    //random
                    SecondIndex = RandomHelper.GetRandom(RANDOM_INDEX);
                }
                if (AttackTimer != null && AttackTimer.pIsSecondAtk)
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
        // The first logicList entry whose inclusive range holds the roll wins: with ranges 0–49
        // and 50–99, a roll of 72 activates the second entry. If no range matches, nothing is
        // activated this frame.
        int randomNum = RandomHelper.GetRandom(RANDOM_RANGE);

        for (int i = 0; i < mData.logicList.Count; i++)
        {
            if (mData.logicList[i].probabilityStart <= randomNum &&
                mData.logicList[i].probabilityEnd >= randomNum)
            {
                mBoss.ActivityLogic((EBossLogicType)mData.logicList[i].logicType, mData.logicList[i].logicId);
                break;
            }
        }
    }

    void CreateNextAtk(ParamTable table)
    {
        mCurrentActionId++;
    }

    /// <summary>
    /// Plays the attack animation at once but spawns the item after half a second.
    /// </summary>
    void CreateAttackItem(int atkItemId, Vector3 localPos)
    {
        PlayAttack();
        DelayTask.Wait(0.5f, () =>
        {
            // The extra effect appears only if the timer's second-attack flag is set when the
            // delay ends.
            if (AttackTimer.pIsSecondAtk)
            {
                CreateEffect(this.mBoss.mId, Vector3.zero);
            }

            Transform attackObj = SpawnManager.Instance.SpawnItem(TAG, atkItemId, 5);
            // Parenting to the boss makes localPos boss-relative, so the attack moves with the
            // boss.
            attackObj.parent = this.mBoss.transform;            
            attackObj.localPosition = localPos;

            TrapStabObsBase attackItem = attackObj.GetComponentInChildren<TrapStabObsBase>();

            // Only spawned objects that contain a TrapStabObsBase are initialised and tracked.
            if (null != attackItem)
            {
                attackItem.Init();
                mAttackItemList.Add(attackItem);
            }
        });
    }
}
