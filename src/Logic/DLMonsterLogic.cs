using UnityEngine;

/// <summary>
/// Base of the running monsters' logics (DLML_*). It follows the attached monster's distance to the
/// running role, starts its action animation once the role is within mPlayActionDistance and keeps
/// the legacy Animation state that the subclasses need before they move the monster.
/// </summary>
public abstract class DLMonsterLogic : LogicBase
{
    private const string CLIP_RUN = "run";
    private const string CLIP_TAUNT = "sneer";
    private const string CLIP_ATTACK = "atk";
    private const string CLIP_HURT = "hurt";
    private const string CLIP_STAND = "stand";

    protected MonsterBase mAttachObstacle;
    protected Animation mAnimation;
    /// <summary>
    /// The clip started by the last Play call; null until the monster's action starts, and the
    /// subclasses do not move the monster while it is null.
    /// </summary>
    protected AnimationState mAnimationState;
    protected EMonsterState mCurrentState = EMonsterState.Stand;
    /// <summary>
    /// Start of the ground ray, above the monster.
    /// </summary>
    protected Vector3 mRayCastOffset = new Vector3(0f, 5f, 0f);

    public void AttachMonster(MonsterBase monster)
    {
        mAttachObstacle = monster;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mCurrentState = EMonsterState.Stand;
        mAnimationState = null;
        if (null != mAttachObstacle)
        {
            mAnimation = mAttachObstacle.GetComponentInChildren<Animation>();
        }
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);
        if (null == mAttachObstacle || mCurrentState == EMonsterState.Dead)
        {
            return;
        }
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        Vector3 disVec = role.GetPos() - mAttachObstacle.transform.position;
        UpdateAction(deltaTime, Misc.Abs(disVec.z), disVec);
    }

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();
        mAnimationState = null;
        mAnimation = null;
        mAttachObstacle = null;
    }

    /// <summary>
    /// True while dis is within limit.
    /// </summary>
    public bool UpdateDistance(float dis, float limit)
    {
        return dis <= limit;
    }

    /// <summary>
    /// dis is the z distance to the role, disVec the role minus the monster. Starts the action
    /// (run or taunt, by behaviour) within mPlayActionDistance, and shows the warning effect once
    /// within mReadyAttackDis.
    /// </summary>
    protected virtual void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        if (UpdateDistance(dis, mAttachObstacle.mPlayActionDistance))
        {
            switch (mAttachObstacle.mBehaviour)
            {
                case EMonsterBehaviour.RunAway:
                case EMonsterBehaviour.DropObstacle:
                    if (mCurrentState != EMonsterState.Run)
                    {
                        PlayRun();
                    }
                    break;
                case EMonsterBehaviour.Stand:
                    if (mCurrentState != EMonsterState.Taunt)
                    {
                        PlayTaunt();
                    }
                    break;
            }
        }
        if (mAttachObstacle.mIsChecking && UpdateDistance(dis, mAttachObstacle.mReadyAttackDis))
        {
            mAttachObstacle.mIsChecking = false;
            mAttachObstacle.ShowWarnningEffect();
        }
    }

    protected void PlayRun()
    {
        mCurrentState = EMonsterState.Run;
        Play(CLIP_RUN);
    }

    protected void PlayTaunt()
    {
        mCurrentState = EMonsterState.Taunt;
        Play(CLIP_TAUNT);
    }

    public void OnAttack()
    {
        if (mCurrentState == EMonsterState.Attack || mCurrentState == EMonsterState.Dead)
        {
            return;
        }
        mCurrentState = EMonsterState.Attack;
        Play(CLIP_ATTACK);
    }

    public void PlayHurt()
    {
        if (mCurrentState == EMonsterState.Dead)
        {
            return;
        }
        mCurrentState = EMonsterState.BeAttack;
        Play(CLIP_HURT);
    }

    /// <summary>
    /// Stops the monster: the state is Dead and no further action runs.
    /// </summary>
    public void OnDead()
    {
        mCurrentState = EMonsterState.Dead;
        if (null != mAnimation)
        {
            mAnimation.PlayQueued(CLIP_STAND, QueueMode.PlayNow);
        }
    }

    private void Play(string clip)
    {
        if (null != mAnimation)
        {
            mAnimationState = mAnimation.PlayQueued(clip, QueueMode.PlayNow);
        }
    }
}
