/*
 * Runs the lead role's first attack. Enter records the clip name, fires the Attack1Trigger
 * parameter and plays the attack sound at the running role, then attaches an effect chosen by the
 * current role ID. Exit resets the trigger.
 */
using UnityEngine;

/// <summary>
/// 主角攻击状态类
/// </summary>
public class AttackFSM1 : AnimationBase
{
    public AttackFSM1()
        : base()
    {

    }
    public override void Enter()
    {
        base.Enter();
        // This is the same string that AnimatorNameDefine.Attack1 hashes; the trigger set on the
        // next line is a separate parameter name.
        AnimationName = "atk01";
        BaseAnimator.SetTrigger("Attack1Trigger");
        //关卡声音
        AudioManager.Instance.PlayAudio("attack", RoleService.Instance.GetRunningRole().transform, false);


        //根据角色ID设置播放特效
        switch (DataCenter.Instance.RoleDataHandle.curRoleID)
        {
            // Each case places its effect 2 units below its parent's origin in local space. A role
            // ID with no case still gets the sound but no effect.
            case 1101:
                //在角色身上挂载特效基元
                Transform atkEffect1 = MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform, EffectNameDef.JuhuaxiaAtk01).transform;
                atkEffect1.localPosition = -Vector3.up * 2;
                break;
            case 2101:
                //在角色身上挂载特效基元
                Transform atkEffect2 = MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform, EffectNameDef.TudouxiaAtk01).transform;
                atkEffect2.localPosition = -Vector3.up * 2;
                break;
            case 3101:
                Transform atkEffect3 = MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform, EffectNameDef.QianxuelianAtk1).transform;
                // This role's effect also sits 2 units back: -up*2 - forward*2 = (0, -2, -2).
                atkEffect3.localPosition = -Vector3.up * 2 - Vector3.forward * 2;
                break;
            case 4101:
                //在角色身上挂载特效基元
                Transform atkEffect4 = MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform, EffectNameDef.YanshisanAtk01).transform;
                atkEffect4.localPosition = -Vector3.up * 2;
                break;
            case 5101:
                //在角色身上挂载特效基元
                Transform atkEffect5 = MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform, EffectNameDef.XiaoqingAtk01).transform;
                atkEffect5.localPosition = -Vector3.up * 2;
                break;
            default:
                break;
        }
    }
    public override void Exit()
    {
        base.Exit();
        // Clears the trigger if the animator never consumed it, so re-entering this state does not
        // start from a stale trigger.
        BaseAnimator.ResetTrigger("Attack1Trigger");
    }
}
