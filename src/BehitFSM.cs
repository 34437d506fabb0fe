/*
 * Hit-reaction state: Enter sets the animator's BehitTrigger, and Exit resets it so an unconsumed
 * trigger cannot replay the reaction.
 */
using UnityEngine;

/// <summary>
/// 受击状态Behit！
/// </summary>
public class BehitFSM : AnimationBase
{
    public BehitFSM()
        : base()
    {
    }
    public override void Enter()
    {
        base.Enter();
        //角色播放Behit动画
        BaseAnimator.SetTrigger("BehitTrigger");
    }
    public override void Exit()
    {
        base.Exit();
        BaseAnimator.ResetTrigger("BehitTrigger");
    }
}
