/*
 * Keeps one lazily created, lock-guarded manager that holds at most one EnvironmentBackground: it
 * builds it from a named config, forwards system updates to it and destroys it on release.
 */
using UnityEngine;

/// <summary>
/// 游戏环境管理器
/// </summary>
public class EnvironmentManager : SystemBase
{
    private static object mLock = new object();
    private static EnvironmentManager mInstance = null;

    public static EnvironmentManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (null == mInstance)
                {
                    mInstance = new EnvironmentManager();
                }
                return mInstance;
            }
        }
    }

    //游戏环境
    private EnvironmentBackground mEB;

    /// <summary>
    /// 创建游戏环境
    /// </summary>
    public void CreateEnvironment(string environmentName)
    {
        // An empty name, or a name with no config entry, returns without touching an existing
        // background.
        if (string.IsNullOrEmpty(environmentName))
        {
            return;
        }

        EnvironmentBackgroundCfgUnit cfgUnit = CfgCollectorManager.Instance.pEnvironmentBackgroundCfgReader.GetData(environmentName);
        if (cfgUnit == null)
        {
            return;
        }

        // SetData comes before Init because the background's initialisation reads the config.
        mEB = new EnvironmentBackground();
        mEB.SetData(cfgUnit);
        mEB.Init();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mEB != null)
        {
            mEB.Update(deltaTime);
        }
    }

    /// <summary>
    /// 销毁游戏环境
    /// </summary>
    public void ReleaseEnvironment()
    {
        if (mEB != null)
        {
            mEB.Destroy();
            // Nulling the field stops OnSystemUpdate from forwarding updates to the destroyed
            // background.
            mEB = null;
        }
    }
}
