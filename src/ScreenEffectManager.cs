/*
 * Registers a fixed set of full-screen effect objects at init, each with an id and a ParamTable of
 * time, prefab path and depth settings. It plays them through a ScreenEffectRoot that exists only
 * between CreateScreenEffectRoot and ReleaseScreenEffect. Callers look effects up by id in the
 * registered list, and CreateScreenEffect hands the found object to the root. The per-frame update
 * is forwarded to the root only while it exists, and EffectIsActive asks the root whether it holds
 * an id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全屏效果管理类
/// </summary>
public class ScreenEffectManager : SystemBase
{
    private static object mLock = new object();
    /// <summary>
    /// Created lazily by Instance; the lock makes concurrent first reads share one object.
    /// </summary>
    private static ScreenEffectManager mInstance = null;

    /// <summary>
    /// Null until CreateScreenEffectRoot runs and again after ReleaseScreenEffect; every use except
    /// CreateScreenEffect checks it for null.
    /// </summary>
    private ScreenEffectRoot mScreenEffectRoot = null;
    /// <summary>
    /// Filled once by CreateEffects during OnInit; GetEffect scans it in insertion order.
    /// </summary>
    private List<ScreenEffect> mScreenEffectList = new List<ScreenEffect>();

    public ScreenEffectManager()
    {
    }

    //单例对象
    public static ScreenEffectManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new ScreenEffectManager();
                }
                return mInstance;
            }

        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Registration happens here, so GetEffect returns null for every id until the base system
        // has run OnInit.
        CreateEffects();
    }

    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="effectId"></param>
    /// <returns></returns>
    public ScreenEffect CreateScreenEffect(uint effectId)
    {
        // An unknown id yields null and nothing is handed to the root.
        ScreenEffect effect = GetEffect(effectId);
        if (effect != null)
        {
            // The root is dereferenced without a check, so CreateScreenEffectRoot must have run,
            // and ReleaseScreenEffect not since, before a registered id is passed.
            mScreenEffectRoot.CreateScreenEffect(effect);
        }
        return effect;
    }

    /// <summary>
    /// 创建 ScreenEffectRoot
    /// </summary>
    public void CreateScreenEffectRoot()
    {
        // Init must follow construction before the root is used by CreateScreenEffect or by the
        // update.
        mScreenEffectRoot = new ScreenEffectRoot();
        mScreenEffectRoot.Init();
    }

    /// <summary>
    /// 释放特效资源
    /// </summary>
    public void ReleaseScreenEffect()
    {
        if(mScreenEffectRoot != null)
            mScreenEffectRoot.Destroy();

        // Clearing the field makes EffectIsActive return false and stops update forwarding until a
        // new root is created.
        mScreenEffectRoot = null;
    }

    /// <summary>
    /// 根据ID获取对应的特效
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ScreenEffect GetEffect(uint id)
    {
        // Linear scan; if two effects share an id, the one registered first wins.
        for (int i = 0; i < mScreenEffectList.Count; i++)
        {
            if (mScreenEffectList[i].pEffectId == id)
            {
                return mScreenEffectList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取播放状态 是否正在播放
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool EffectIsActive(uint id)
    {
        // Asks the live root rather than the registered list, so an id that is registered but not
        // handed to the root reports false.
        return mScreenEffectRoot != null && mScreenEffectRoot.GetEffect(id) != null;
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);

        if (mScreenEffectRoot != null)
            mScreenEffectRoot.Update(deltaTime);
    }

    //----------------------------------------------------------------
    // 创建全屏效果
    private void CreateEffects()
    {
        // Each method registers one effect under its own id (10001, 10002, then 10004 to 10008),
        // so the call order only sets the list order.
        CreateSmoke();
        CreateWin();
        CreateG2B();
        CreateB2G();
        CreateSkill();
        CreateGameOpenning();
        CreateDash();
    }

    private void CreateSmoke()
    {
        SE_Smoke smoke = new SE_Smoke();
        smoke.pEffectId = 10001u;

        // Settings are stored under the EFFECT_TABLE_CFG keys, and the table is then handed to the
        // effect's Init.
        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 10);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/40020/40020");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 10);
        smoke.Init(param);

        mScreenEffectList.Add(smoke);
    }

    private void CreateWin()
    {
        SE_Win win = new SE_Win();
        win.pEffectId = 10002u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 3.2f);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/10015/10015");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 10);
        win.Init(param);

        mScreenEffectList.Add(win);
    }
   
    private void CreateG2B()
    {
        SE_G2B effect = new SE_G2B();
        effect.pEffectId = 10004u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 1.5f);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/40067/40067");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 9.9f);
        effect.Init(param);

        mScreenEffectList.Add(effect);
    }

    private void CreateB2G()
    {
        SE_B2G effect = new SE_B2G();
        effect.pEffectId = 10005u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 1.5f);
        // Same path and settings as CreateG2B; only the object type and the id 10005 differ.
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/40067/40067");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 9.9f);
        effect.Init(param);

        mScreenEffectList.Add(effect);
    }

    private void CreateSkill()
    {
        SE_Skill effect = new SE_Skill();
        effect.pEffectId = 10006u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 2.5f);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/40052_pingmu/40052_pingmu");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 9.8f);
        // The only effect that sets this key; the others leave it unset in their tables.
        param.SetBool(EFFECT_TABLE_CFG.EFFECT_UNSCALE_TIME, true);
        effect.Init(param);

        mScreenEffectList.Add(effect);
    }

    private void CreateGameOpenning()
    {
        SE_GameOpenning effect = new SE_GameOpenning();
        effect.pEffectId = 10007u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 1.38f);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/UI_10008/UI_10008");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 9.9f);
        effect.Init(param);

        mScreenEffectList.Add(effect);
    }

    private void CreateDash()
    {
        SE_Dash effect = new SE_Dash();
        effect.pEffectId = 10008u;

        ParamTable param = new ParamTable();
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_TIME, 6);
        param.SetString(EFFECT_TABLE_CFG.EFFECT_PATH, "Prefabs/ScreenEffect/10026/10026");
        param.SetFloat(EFFECT_TABLE_CFG.EFFECT_Z_DEPTH, 10);
        effect.Init(param);

        mScreenEffectList.Add(effect);
    }

    /// <summary>
    /// String keys shared by the creation methods and the ParamTable passed to each effect's Init.
    /// </summary>
    public class EFFECT_TABLE_CFG
    {
        public const string EFFECT_TIME = "EffectTime";
        public const string EFFECT_PATH = "EffectPath";
        public const string EFFECT_Z_DEPTH = "EffectZDepth";
        public const string EFFECT_UNSCALE_TIME = "EffectUnscaleTime";
    }
}
