/*
 * Drop state: Enter fires the animator's Drop2Trigger, and Exit resets it so it cannot fire again
 * after the state ends.
 */
using UnityEngine;

/// <summary>
/// 天降神兵状态
/// </summary>
public class Drop2FSM : AnimationBase {
    public Drop2FSM()
        : base() {

    }

    public override void Enter() {
        base.Enter();
        BaseAnimator.SetTrigger("Drop2Trigger");
    }

    public override void Exit() {
        base.Exit();
        BaseAnimator.ResetTrigger("Drop2Trigger");
    }
}
