/*
 * Spawns scene objects from five named pools held by PoolsManager (item, road, scenery, effect,
 * UI), loading and registering a prefab on the first request for a key. Each spawn method first
 * asks the cached SpawnPool for an instance. On a miss it loads the prefab through ObjectLoader,
 * builds a prefab pool with maxCount, registers it under the key, records the ResGameObject in
 * mResList and takes an instance from PoolsManager. Pool references are fetched by name in
 * OnSystemInit and again after each level load, and the recorded resources are destroyed when a
 * level is about to unload or the system is destroyed. Item spawns by path also record a boss
 * transform.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Prefab资源缓存池管理类， 管理场景实体对象生成和销毁
/// </summary>
public class SpawnManager : SystemBase {
    /// <summary>
    /// Format template for SpawnItem by name; for example, "Box" becomes
    /// "Prefabs/GameScene/Item/DLProps/Box".
    /// </summary>
    private const string PropPath = "Prefabs/GameScene/Item/DLProps/{0}";
    public enum EPATH { Conversion } // pool tags passed to SpawnItem(tag, objName)
    private static object mLock = new object();
    /// <summary>
    /// Created lazily under mLock by Instance.
    /// </summary>
    private static SpawnManager mInsntance = null;

    // 资源池
    private SpawnPool mItemPool                 = null; // 物品池

    /// <summary>
    /// This and the other pool fields stay null until OnSystemInit or OnSystemLevelWasLoaded
    /// assigns them from PoolsManager by name.
    /// </summary>
    private SpawnPool mRoadPool                 = null; // 路块池

    private SpawnPool mSceneryPool              = null; // 场景池

    private SpawnPool mEffectPool               = null; // 特效池

    private SpawnPool mUIPool                   = null; // 界面池

    /// <summary>
    /// Set either through pSpawnBossTrans or by SpawnItemByPath when the spawned path matches the
    /// current boss data.
    /// </summary>
    private Transform bossTrans                 = null;  // boss
    // 资源对象列表
    private List<ResObject> mResList            = new List<ResObject>();

    public SpawnManager()
    {

    }
    public static SpawnManager Instance
    {
        get
        {
            lock(mLock)
            {
                if(mInsntance == null)
                {
                    mInsntance = new SpawnManager();
                }
                return mInsntance;
            }
        }
    }

    //-------------------------------------------------------
    // 特效池
    /// <summary>
    /// 从特效池中生成实体（逻辑HLEffectRunner）
    /// </summary>
    public Transform SpawnEffect(string effectId, int maxCount = 1)
    {
        // The effect id is both the pool key and the last segment of the load path, so one id
        // always maps to one prefab.
        Transform trans = mEffectPool.Spawn(effectId);
        if(null == trans)
        {
            string path = string.Format("Prefabs/DLEffects/{0}", effectId);
            ResGameObject res = ObjectLoader.LoadGameObject(path, false);
            if (res == null)
            {
                return null;
            }
           
            // maxCount is used only here, when the prefab pool is first created; later calls for
            // the same id reuse that pool whatever count they pass.
            var pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
            if (pool != null)
            {
                // Registered under the id so the next Spawn for it hits the pool instead of
                // loading again.
                MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("EffectPool", pool, effectId);
                // Kept until ClearRes destroys it along with the other loaded resources.
                mResList.Add(res);
                trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("EffectPool", effectId);
            }
            else
            {
                // Pool creation failed, so the loaded resource is destroyed at once and null is
                // returned.
                res.Destroy();
            }
        }
        return trans;
    }
    /// <summary>
    /// 回收到特效池中
    /// </summary>
    public void DespawnEffect(Transform trans)
    {
        if(null != trans)
        {
            // Returned through PoolsManager by pool name rather than through the cached
            // mEffectPool, unlike the scenery, road and item despawns.
            MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("EffectPool", trans);
        }
    }

    /// <summary>
    /// 从ui池中生成实体（逻辑HLEffectRunner）
    /// </summary>
    public Transform SpawnUI(string Id, int maxCount = 1)
    {
        Transform trans = mUIPool.Spawn(Id);
        if (null == trans)
        {
            // Same miss handling as SpawnEffect, with prefabs loaded from the UI pool folder.
            string path = string.Format("Prefabs/UI/Pool/{0}", Id);
            ResGameObject res = ObjectLoader.LoadGameObject(path, false);
            if (res == null)
                return null;

            var pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
            if (pool != null)
            {
                MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("UIPool", pool, Id);
                mResList.Add(res);
                trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("UIPool", Id);
            }
            else
            {
                res.Destroy();
            }
        }
        return trans;
    }
    /// <summary>
    /// 回收到ui池中
    /// </summary>
    public void DespawnUI(Transform trans)
    {
        if (null != trans)
        {
            MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("UIPool", trans);
        }
    }

    //-------------------------------------------------------
    // 场景池
    /// <summary>
    /// 通过ID，读取tag文件夹中相应的场景
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    /// <returns></returns>
    public Transform SpawnScenery(string tag, int sceneryId, int maxCount = 5)
    {
        Transform trans = null;
        // An id with no config entry returns null without touching the pool.
        SceneryCfgUnit cfg = CfgCollectorManager.Instance.pSceneryCfgReader.GetData(sceneryId);
        if(null != cfg)
        {
            // The config id, not the resource path, is the pool key, so two ids that share a path
            // get separate prefab pools.
            string id = cfg.pId.ToString();
            trans = mSceneryPool.Spawn(id);
            if(null == trans)
            {
                ResGameObject res = ObjectLoader.LoadGameObject(cfg.pResPath, false);
                if(null != res)
                {
                    PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
                    if (null != pool)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("SceneryPool", pool, id);
                        mResList.Add(res);
                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("SceneryPool", id);
                        // Called only after the instance has been taken; the resource itself stays
                        // in mResList for ClearRes.
                        res.ReleaseGameObject();
                    }
                    else
                    {
                        res.Destroy();
                    }
                }
            }
        }
        return trans;
    }
    /// <summary>
    /// 通过回收ID，读取tag文件夹中相应的场景
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    public void DespawnScenery(Transform trans)
    {
        if(null != trans)
        {
            // Uses the SpawnPool cached at init or level load, so the transform must come from the
            // current scenery pool.
            mSceneryPool.Despawn(trans);
        }
    }


    //-------------------------------------------------------
    // 路块池
    /// <summary>
    /// 通过ID，读取tag文件夹中相应的路块
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    /// <returns></returns>
    public Transform SpawnRoad(string tag, int roadId,  int maxCount = 5)
    {
        Transform trans = null;
        // Same flow as SpawnScenery, against the road config table and RoadPool.
        RoadCfgUnit cfg = CfgCollectorManager.Instance.pRoadCfgReader.GetData(roadId);
        if (null != cfg)
        {
            string id = cfg.pId.ToString();
            trans = mRoadPool.Spawn(id);
            if (null == trans)
            {
                ResGameObject res = ObjectLoader.LoadGameObject(cfg.pResPath, false);
                if (null != res)
                {
                    PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
                    if (null != pool)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("RoadPool", pool, id);
                        mResList.Add(res);
                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("RoadPool", id);
                        res.ReleaseGameObject();
                    }
                    else
                    {
                        res.Destroy();
                    }
                }
            }
        }
        return trans;
    }
    /// <summary>
    /// 通过回收ID，读取tag文件夹中相应的路块
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    public void DespawnRoad(Transform trans)
    {
        if (null != trans)
        {
            mRoadPool.Despawn(trans);
        }
    }

    /// <summary>
    /// Exposes the boss transform, which SpawnItemByPath may overwrite on each matching spawn.
    /// </summary>
    public Transform pSpawnBossTrans
    {
        get
        {
            return bossTrans;
        }
        set
        {
            bossTrans = value;
        }
    }



    //-------------------------------------------------------
    // 物品池
    /// <summary>
    /// 通过ID，读取tag文件夹中相应的Item
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    /// <returns></returns>
    public Transform SpawnItemByPath(string path, int maxCount = 5)
    {
        // The full resource path is the pool key here, so items spawned by path and by config id
        // sit under different keys in the same pool.
        Transform trans = mItemPool.Spawn(path);

        if (null == trans)
        {
            ResGameObject res = ObjectLoader.LoadGameObject(path, false);
            if (null != res)
            {
                PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
                if (null != pool)
                {
                    MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("ItemPool", pool, path);
                    mResList.Add(res);
                    trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("ItemPool", path);
                    res.ReleaseGameObject();
                }
                else
                {
                    res.Destroy();
                }
            }
        }

        // When the boss id is not above zero, the boss transform is left unchanged.
        if (CreateLotterySpaceManager.Instance.BossId <= 0)
        {
            return trans;
        }

        // When the current boss data's path equals the requested one, the result is recorded as
        // the boss transform, even if the spawn returned null. For example, BossId 3 whose data
        // path equals path sets bossTrans to this trans.
        if (ConfigDataT<BossData>.dataMap[CreateLotterySpaceManager.Instance.BossId].path.Equals(path))
        {
            bossTrans = trans;
        }

        return trans;
    }
    public Transform SpawnItem(string tag, string objName, int maxCount = 5)
    {
        // Builds the path from PropPath and delegates, so boss tracking applies to these spawns
        // too.
        string path = string.Format(PropPath, objName);
        return SpawnItemByPath(path, maxCount);
    }
    public Transform SpawnItem(string tag, int itemId, int maxCount = 5)
    {
        Transform trans = null;
        // Unlike SpawnItemByPath, this overload keys by config id and never updates the boss
        // transform.
        ItemCfgUnit cfg = CfgCollectorManager.Instance.pItemCfgReader.GetData(itemId);
        if(null != cfg)
        {
            string id = cfg.pId.ToString();
            trans = mItemPool.Spawn(id);
            if(null == trans)
            {
                ResGameObject res = ObjectLoader.LoadGameObject(cfg.pResPath, false);
                if (null != res)
                {
                    PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
                    if (null != pool)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("ItemPool", pool, id);
                        mResList.Add(res);
                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("ItemPool", id);
                        res.ReleaseGameObject();
                    }
                    else
                    {
                        res.Destroy();
                    }
                }
            }
        }
        return trans;
    }
    /// <summary>
    /// 通过回收ID，读取tag文件夹中相应的Item
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="objName"></param>
    public void DespawnItem(Transform trans)
    {
        if (null != trans)
        {
            mItemPool.Despawn(trans);
        }
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        // Re-reads every pool by name after a load, so the cached references follow the pools
        // PoolsManager holds for the new level.
        mItemPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        mRoadPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("RoadPool");
        mSceneryPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("SceneryPool");
        mEffectPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("EffectPool");
        mUIPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("UIPool");
    }
    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        // Same lookup as after a level load; spawning before either one has run would dereference
        // null pools.
        mItemPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        mRoadPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("RoadPool");
        mSceneryPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("SceneryPool");
        mEffectPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("EffectPool");
        mUIPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("UIPool");
    }
    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        // Resources loaded during the level are destroyed before it unloads.
        ClearRes();
    }
    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        ClearRes();
    }
    /// <summary>
    /// 清空资源
    /// </summary>
    private void ClearRes()
    {
        // Both unload and destroy call this; clearing the list afterwards makes a repeat call do
        // nothing.
        for(int i = 0; i < mResList.Count; ++i)
        {
            mResList[i].Destroy();
        }
        mResList.Clear();
    }
}
