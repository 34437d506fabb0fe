using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The game's spawn pools by name (ItemPool, RoadPool, SceneryPool, EffectPool, UIPool, …), over
/// PathologicalGames' PoolManager. A pool is made the first time it is asked for, under this
/// object, which is kept across scenes; ReleasePools destroys them all (before a level unloads).
/// </summary>
public class PoolsManager : MonoSingleton<PoolsManager>
{
    /// <summary>
    /// A prefab pool for the prefab that preloads preload instances, without a limit.
    /// </summary>
    public PrefabPool CreatePrefabItem(Transform prefab, int preload)
    {
        return CreatePrefabItem(prefab, preload, 0);
    }

    /// <summary>
    /// A prefab pool for the prefab that preloads preload instances and, when limit is above 0,
    /// never has more than limit instances. Null without a prefab.
    /// </summary>
    public PrefabPool CreatePrefabItem(Transform prefab, int preload, int limit)
    {
        if (prefab == null)
        {
            return null;
        }
        PrefabPool prefabPool = new PrefabPool(prefab);
        prefabPool.preloadAmount = preload;
        prefabPool.preloadInstances = preload > 0;
        if (limit > 0)
        {
            prefabPool.limitInstances = true;
            prefabPool.limitAmount = limit;
        }
        return prefabPool;
    }

    /// <summary>
    /// Registers the prefab pool in the named pool under key. A key already registered keeps its
    /// first prefab pool.
    /// </summary>
    public void AddPrefabToPool(string poolName, PrefabPool prefabPool, string key)
    {
        SpawnPool pool = GetPoolByName(poolName);
        if (pool == null || prefabPool == null || pool.GetPrefabPool(key) != null)
        {
            return;
        }
        pool.CreatePrefabPool(prefabPool, key);
    }

    /// <summary>
    /// A spawned instance of the prefab registered under key, or null.
    /// </summary>
    public Transform GetPrefabFromPool(string poolName, string key)
    {
        SpawnPool pool = GetPoolByName(poolName);
        if (pool == null)
        {
            return null;
        }
        return pool.Spawn(key);
    }

    public void ReturnPrfabToPool(string poolName, Transform instance)
    {
        SpawnPool pool = GetPoolByName(poolName);
        if (pool == null || instance == null)
        {
            return;
        }
        pool.Despawn(instance);
    }

    public SpawnPool GetPoolByName(string poolName)
    {
        if (string.IsNullOrEmpty(poolName))
        {
            return null;
        }
        SpawnPool pool;
        if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool != null)
        {
            return pool;
        }
        pool = PoolManager.Pools.Create(poolName);
        pool.transform.SetParent(transform, false);
        return pool;
    }

    public void ReleasePools()
    {
        List<string> names = new List<string>(PoolManager.Pools.Keys);
        for (int i = 0; i < names.Count; i++)
        {
            PoolManager.Pools.Destroy(names[i]);
        }
    }
}
