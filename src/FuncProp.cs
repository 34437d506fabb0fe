/*
 * Collecting any function prop plays one fixed particle effect on the running role, ignoring the
 * effect argument.
 */
using UnityEngine;

public abstract class FuncProp : PropsBase
{
    protected override void PlayEffect(string effect)
    {
        var role = RoleService.Instance.GetRunningRole();
        // With no running role, nothing plays.
        if (null != role)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(
                role.transform,
                EffectNameDef.EatFuncPropParticle,
                false,
                true,
                true);
        }
    }
}
