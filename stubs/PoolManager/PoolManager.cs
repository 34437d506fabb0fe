// Stands in for PathologicalGames PoolManager (the PoolManager asset): the static registry of
// spawn pools, PoolManager.Pools.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>
    /// The pools by name. Create makes a GameObject "&lt;name&gt;Pool" holding a SpawnPool; Destroy
    /// removes the pool and destroys its GameObject with the instances under it.
    /// </summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get { return mPools[poolName]; }
        }

        public ICollection<string> Keys
        {
            get { return mPools.Keys; }
        }

        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            mPools[poolName] = pool;
            return pool;
        }

        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            return mPools.TryGetValue(poolName, out pool);
        }

        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!mPools.TryGetValue(poolName, out pool))
            {
                return false;
            }
            mPools.Remove(poolName);
            if (pool != null)
            {
                Object.Destroy(pool.gameObject);
            }
            return true;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (pool != null && mPools.TryGetValue(pool.poolName, out registered) && registered == pool)
            {
                mPools.Remove(pool.poolName);
            }
        }
    }
}
