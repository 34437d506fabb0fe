/*
 * Keeps one current animation state for the role and swaps it by key. Each change exits the old
 * state, enters the new one and, for a one-shot state, starts a ONE_SHOT_TIME countdown. Update
 * runs the current state's Execute every frame and then counts down; at zero it switches back to
 * RUN. Role drives this class through ChangeStateAnim, Attack and Update, and obstacles reach
 * Role.TouchObstacle through it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The role's animation state machine: one current AnimationBase, entered and exited on change,
/// over the role's Animator. One-shot states (attack, hit, born, drop) go back to RunFSM after
/// ONE_SHOT_TIME.
/// </summary>
public class RoleAnimController
{
    public const string RUN = "RunFSM";
    public const string ATTACK = "AttackFSM1";
    public const string BEHIT = "BehitFSM";
    public const string BORN = "BornFSM";
    public const string DASH = "DashFSM";
    public const string DROP = "Drop2FSM";

    /// <summary>
    /// Measured in the deltaTime that Role.Update passes in, so a one-shot state lasts about 0.4 s
    /// of game time.
    /// </summary>
    private const float ONE_SHOT_TIME = 0.4f;

    public Dictionary<string, AnimationBase> AnimationDic = new Dictionary<string, AnimationBase>();

    private Role mRole;
    private AnimationBase mCurrentState;
    private float mBackToRunTime;

    public RoleAnimController(Role role, Animator animator)
    {
        mRole = role;
        // The run state is a plain AnimationBase that only names its clip; the others are their
        // own subclasses.
        AnimationBase run = new AnimationBase();
        run.AnimationName = "run";
        AddState(RUN, run, animator);
        AddState(ATTACK, new AttackFSM1(), animator);
        AddState(BEHIT, new BehitFSM(), animator);
        AddState(BORN, new BornFSM(), animator);
        AddState(DASH, new DashFSM(), animator);
        AddState(DROP, new Drop2FSM(), animator);
    }

    private void AddState(string key, AnimationBase state, Animator animator)
    {
        state.BaseAnimator = animator;
        // A repeated key replaces the earlier state.
        AnimationDic[key] = state;
    }

    public void ChangeStateAnim(AnimationBase state)
    {
        if (null == state)
        {
            return;
        }
        // Changing to the state that is already current still exits and re-enters it, which
        // restarts a one-shot's countdown.
        if (null != mCurrentState)
        {
            mCurrentState.Exit();
        }
        mCurrentState = state;
        // Non-one-shot states such as RUN and DASH get 0, so they stay until something else
        // changes the state.
        mBackToRunTime = IsOneShot(state) ? ONE_SHOT_TIME : 0f;
        mCurrentState.Enter();
    }

    public void ChangeStateAnim(string key)
    {
        AnimationBase state;
        if (AnimationDic.TryGetValue(key, out state))
        {
            ChangeStateAnim(state);
        }
    }

    public void Update(float deltaTime)
    {
        if (null == mCurrentState)
        {
            return;
        }
        // Execute runs before the countdown, so a one-shot state still gets its Execute on the
        // frame that ends it.
        mCurrentState.Execute();
        if (mBackToRunTime > 0f)
        {
            mBackToRunTime -= deltaTime;
            if (mBackToRunTime <= 0f)
            {
                ChangeStateAnim(RUN);
            }
        }
    }

    public void Attack()
    {
        ChangeStateAnim(ATTACK);
    }

    /// <summary>
    /// The obstacle form of Role.TouchObstacle (arguments in the order the obstacles pass them).
    /// </summary>
    public void TouchObstacle(bool playHit, EnumDataDef.TDDeadMode deadMode, int hp)
    {
        // Only reorders the arguments: hp and deadMode swap places.
        mRole.TouchObstacle(playHit, hp, deadMode);
    }

    private bool IsOneShot(AnimationBase state)
    {
        // Compares references with the instances built in the constructor; those keys always
        // exist, so the lookups cannot miss.
        return state == AnimationDic[ATTACK] || state == AnimationDic[BEHIT]
            || state == AnimationDic[BORN] || state == AnimationDic[DROP];
    }
}
