/*
 * Dash-item state: Enter fires DashTrigger, Execute only forwards to the base class, and Exit
 * resets the trigger once the state is left.
 */
using UnityEngine;

/// <summary>
/// 冲刺道具状态
/// </summary>
public class DashFSM : AnimationBase {
    public DashFSM()
        : base() {

    }
    public override void Enter() {
        base.Enter();

        BaseAnimator.SetTrigger("DashTrigger");
    }

    public override void Execute() {
        base.Execute();
    }

    public override void Exit() {
        base.Exit();
        BaseAnimator.ResetTrigger("DashTrigger");
    }
}
