/*
 * Provides the base for every boss logic: it binds the attached MonsterBoss, runs the per-frame
 * update, and owns the animation helpers. OnLogicUpdate calls UpdatePosition first, which calls a
 * subclass's OnUpdatePosition only while a running role exists and the player is not using a
 * skill, then ticks mAttackTimer and mInjuryTimer. mAnimation and mCurrentState are static, so
 * every logic instance shares them. Each Play method returns early when the shared state already
 * matches. OnRecycleObject clears the Animation so the next boss fetches its own. mStabState is
 * set by the attack, hurt, injury, death and trigger paths.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BossLogic : ObstacleLogic
{
    /// <summary>
    /// Range passed to RandomHelper.GetRandom for follow-up logic draws, compared against the
    /// probabilityStart and probabilityEnd values in config.
    /// </summary>
    protected const int RANDOM_RANGE = 1000000;
    protected const int RANDOM_INDEX = 3;

    protected int mLogicId;
    public int pLogicId
    {
        get { return mLogicId; }
    }

    protected MonsterBoss mBoss;
    protected RaycastHit mHit;
    /// <summary>
    /// Static, so it is fetched once and reused by all logics until OnRecycleObject sets it to
    /// null.
    /// </summary>
    protected static Animation mAnimation;
    /// <summary>
    /// Static state read by every Play method's guard, so a state set by one logic instance
    /// suppresses the same animation in another.
    /// </summary>
    protected static EMonsterState mCurrentState;
    protected EBossLogicType mLogicType;
    public EBossLogicType pLogicType
    {
        get { return mLogicType; }
    }
    protected ERoleLogicType roleLogicType;
    public ERoleLogicType pRoleLogicType
    {
        get { return roleLogicType; }
    }
    protected float mDuration;
    protected float mLessDuration;
    protected float mTimePass;
    protected float mResetTime;
    protected float mResetTimePass;
    protected Vector3 mStartPos;
    //攻击计时器
    protected Timer mAttackTimer;
    protected Timer mInjuryTimer;
    /// <summary>
    /// Paired with HaveCreateIdleEffect in PlayHurt so that the idle effect is created once.
    /// </summary>
    public bool IsCreate;
    public bool HaveCreateIdleEffect;

    public void SetLogicId(int id)
    {
        mLogicId = id;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        // If the attached obstacle is not a MonsterBoss, mBoss stays null after the error log, and
        // later mBoss accesses would fail.
        mBoss = mAttachObstacle as MonsterBoss;
        if (null == mBoss)
        {
            Logger.Error("Define Error Boss Object");
        }

        if (null == mAnimation)
        {
            mAnimation = mAttachObstacle.GetComponentInChildren<Animation>();
        }
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);

        // Position is updated before the timers tick, so timer callbacks see this frame's
        // movement.
        UpdatePosition(deltaTime);

        if (mAttackTimer != null)
        {
            mAttackTimer.Update(deltaTime);
        }
        if (mInjuryTimer != null)
        {
            mInjuryTimer.Update(deltaTime);
        }
    }

    protected void PlayStand()
    {
        if (mCurrentState == EMonsterState.Stand)
        {
            return;
        }
        EMonsterState lastState = mCurrentState;
        mCurrentState = EMonsterState.Stand;
        QueueMode queueMode = QueueMode.PlayNow;
        // Coming from Run, stoprun plays first and stand is queued after it. From any other state,
        // stand plays at once.
        if (lastState == EMonsterState.Run)
        {
            mAnimation.PlayQueued(AnimationCfg.StopRun, QueueMode.PlayNow);
            queueMode = QueueMode.CompleteOthers;
        }
        mAnimation.PlayQueued(AnimationCfg.Stand, queueMode);
    }

    protected void PlayRun()
    {
        if (mCurrentState == EMonsterState.Run)
        {
            return;
        }
        mCurrentState = EMonsterState.Run;
        mAnimation.PlayQueued(AnimationCfg.StartRun, QueueMode.PlayNow);
        mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.CompleteOthers);
    }

    protected void PlayFuryRun()
    {
        if (mCurrentState == EMonsterState.Run)
        {
            return;
        }
        mCurrentState = EMonsterState.Run;
        mAnimation.PlayQueued(AnimationCfg.StartRun, QueueMode.PlayNow);
        mAnimation.PlayQueued(AnimationCfg.FuryStand, QueueMode.CompleteOthers);
    }

    protected void PlayAttack()
    {
        if (mCurrentState == EMonsterState.Attack)
        {
            return;
        }
        mCurrentState = EMonsterState.Attack;
        // StopAll cuts any current clip. atkback is queued to follow atk.
        mAnimation.PlayQueued(AnimationCfg.Attack, QueueMode.PlayNow, PlayMode.StopAll);  
        mAnimation.PlayQueued(AnimationCfg.AtkBack, QueueMode.CompleteOthers);

        // After 0.5 seconds, mStabState becomes Attack only if no other Play call has changed the
        // shared state meanwhile.
        DelayTask.Wait(0.5f, delegate()
                                 {
                                     if (mCurrentState == EMonsterState.Attack)
                                     {
                                         mStabState = EStabState.Attack;
                                     }
                                 });
    }
    /// <summary>
    /// For each effect id in the boss's atkEffectNode map, the value names a child path that is
    /// looked up under the boss. Effects whose node is missing are skipped.
    /// </summary>
    public void CreateEffect(int id,Vector3 posFix)
    {
        if (ConfigDataT<BossData>.dataMap[id].atkEffectNode != null)
        {

            foreach (var effectId in ConfigDataT<BossData>.dataMap[id].atkEffectNode.Keys)
            {
                Transform root = mAttachObstacle.transform.Find(ConfigDataT<BossData>.dataMap[id].atkEffectNode[effectId]);

                if (null != root)
                {
                    MonoSingleton<EffectManager>.Instance.PlayEffect(root.transform, effectId, false, true, true);
                }
            }
        }
   
    }
    public void CreateIdleEffect(int id)
    {
        // Set before the lookup, so the idle effect counts as created even when its node map is
        // null.
        HaveCreateIdleEffect = true;

        if (ConfigDataT<BossData>.dataMap[id].idleEffectNode != null)
        {
            foreach (var effectId in ConfigDataT<BossData>.dataMap[id].idleEffectNode.Keys)
            {
                Transform root = mAttachObstacle.transform.Find(ConfigDataT<BossData>.dataMap[id].idleEffectNode[effectId]);

                if (null != root)
                {
                    MonoSingleton<EffectManager>.Instance.PlayEffect(root.transform, effectId, true, true, true);
                }
            }
        }
}
    protected void PlayHurt()
    {
        //播放受击动作
        if (mCurrentState == EMonsterState.BeAttack)
        {
            return;
        }
        mCurrentState = EMonsterState.BeAttack;
        // OnInjury sets mStabState to None. This path restores it to Attack 0.5 seconds later, if
        // the shared state is still BeAttack.
        mAnimation.PlayQueued(AnimationCfg.Hurt, QueueMode.PlayNow, PlayMode.StopAll);

        DelayTask.Wait(0.5f, delegate
        {
            if (mCurrentState == EMonsterState.BeAttack)
            {
                // Same choice as on activation: the fury run with its idle effect below 40%
                // health, otherwise stand.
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
                mStabState = EStabState.Attack;
            }
        });
    }

    protected void PlayTaunt()
    {
        //嘲讽动作
        if (mCurrentState == EMonsterState.Taunt)
        {
            return;
        }
        mCurrentState = EMonsterState.Taunt;
        mAnimation.PlayQueued(AnimationCfg.Taunt, QueueMode.PlayNow, PlayMode.StopAll);  
    }   
    
    protected void PlayHitDown()
    {
        
    }

    protected void HitDownFinish(ParamTable table)
    {
        
    }

    protected void PlayDead()
    {
        //播放死亡动作
        if (mCurrentState == EMonsterState.Dead)
        {
            return;
        }
        mCurrentState = EMonsterState.Dead;

        mAnimation.PlayQueued(AnimationCfg.Stand, QueueMode.PlayNow, PlayMode.StopAll);
    }

    protected override void OnInjury(int hpDecrease)
    {
        mStabState = EStabState.None;
    }

    protected override void OnDead()
    {
        // The boss is switched to the Dead logic before the kill is counted. The kill count and
        // prop award happen only in the battle-space game state.
        mBoss.ActivityLogic(EBossLogicType.Dead);
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            GameData.Instance.KillMasterNum++;
            DLPropTotalInfo propTotalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 0, 0, 0, 0);
            MonoSingleton<PropManager>.Instance.PropDetailItem(propTotalInfo);
        }
        mStabState = EStabState.End;
    }

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();
    }

    protected override IEnumerator Recycle()
    {
        // Recycling is delayed 0.8 seconds.
        yield return new WaitForSeconds(0.8f);
        if (null != mAttachObstacle)
        {
            mAttachObstacle.Recycle(true); //必须
        }
    }

    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
        base.NotifyTriggerEnter(thisGameObject, collider);
        Role role = collider.gameObject.GetComponentInChildren<Role>();
        // A role touching the boss during Attack ends it, so each attack can hit the role only
        // once.
        if (null != role && mStabState == EStabState.Attack)
        {
            mStabState = EStabState.End;
        }
    }

    protected override void OnRecycleObject()
    {
        base.OnRecycleObject();
        // Restores the shared animation state so the next boss starts at Stand with a fresh
        // Animation lookup.
        mStabState = EStabState.Attack;
        mAnimation = null;
        mCurrentState = EMonsterState.Stand;
    }
    protected void UpdatePosition(float deltaTime)
    {
        if (null != RoleService.Instance.GetRunningRole() && !DataCenter.Instance.PlayerData.isSkill)
        {
            Vector3 originalPos = RoleService.Instance.GetRunningRole().GetPos();
            OnUpdatePosition(originalPos, deltaTime);
        }
    }

    protected virtual void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {

    }

    protected override void OnActive()
    {
        base.OnActive();

        mTimePass = 0f;
        mResetTimePass = 0f;
        mAttackTimer = null;
        mInjuryTimer = null;
    }

    protected float GetRolePosition(float x)
    {
        // Snaps the role's x to one of three values. The bounds go to the middle: x = 1 gives 0, x
        // = 1.2 gives 2.5 and x = -3 gives -2.5.
        if (x < -1f)
        {
            return -2.5f;
        }
        if (x > 1f)
        {
            return 2.5f;
        }
        return 0f;
    }

    /// <summary>
    /// True while current HP / max HP is at least ratio. The float cast avoids integer division: 30/100
    /// gives 0.3, which is below 0.4, so false (furious).
    /// </summary>
    protected bool BossBloodState(float ratio)
    {
        if ((float)GameData.Instance.BossCurHp / GameData.Instance.BossMaxHp >= ratio)
        {
            return true;
        }
        else return false;
    }

    private class AnimationCfg
    {
        public const string Attack = "atk";
        public const string AtkBack = "atkback";
        public const string Run = "run";
        public const string Stand = "stand";
        public const string StartRun = "startrun";
        public const string StopRun = "stoprun";
        public const string Taunt = "sneer";
        public const string Hurt = "hurt";
        public const string FuryStand = "furystand";
    }
}
