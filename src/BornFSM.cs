/*
 * Spawn state: Enter fires BornTrigger on the animator, and Exit resets it so the trigger is clear
 * for the next entry.
 */
using UnityEngine;

/// <summary>
/// 出生状态
/// </summary>
public class BornFSM : AnimationBase
{
    public BornFSM()
        : base()
    {
    }
    public override void Enter()
    {
        base.Enter();
        BaseAnimator.SetTrigger("BornTrigger");
    }
    public override void Exit()
    {
        base.Exit();
        BaseAnimator.ResetTrigger("BornTrigger");
    }
}
