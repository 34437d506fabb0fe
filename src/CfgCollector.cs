/*
 * Base for config holders: LoadCfg forwards to the overridable InternalLoadCfg, and destruction
 * runs the base cleanup first, then InternalClearCfg; both hooks do nothing by default.
 */
using UnityEngine;

public abstract class CfgCollector : ObjectBase
{
    /// <summary>
    /// 加载配置表
    /// </summary>
    public void LoadCfg()
    {
        this.InternalLoadCfg();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        this.InternalClearCfg();
    }

    /// <summary>
    /// 加载配置表的具体实现
    /// </summary>
    protected virtual void InternalLoadCfg()
    {
    }

    /// <summary>
    /// 清除配置表
    /// </summary>
    protected virtual void InternalClearCfg()
    {
    }
}
