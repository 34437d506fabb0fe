// Stands in for PathologicalGames SpawnPool (the PoolManager asset): a named pool of prefab pools.
// Spawn takes a despawned instance of the prefab (or makes one), parents it under the pool and
// activates it; Despawn deactivates it and puts it back under the pool for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        /// <summary>
        /// The prefab pools by the name they are spawned by (the prefab's name, or the key given).
        /// </summary>
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        public Transform group
        {
            get { return transform; }
        }

        /// <summary>
        /// Registers the prefab pool under key. A key already taken keeps its pool.
        /// </summary>
        public void CreatePrefabPool(PrefabPool prefabPool, string key)
        {
            if (prefabPool == null || prefabPool.prefab == null || key == null || prefabPools.ContainsKey(key))
            {
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(key, prefabPool);
            prefabPool.PreloadInstances();
        }

        public PrefabPool GetPrefabPool(string key)
        {
            PrefabPool prefabPool;
            return (key != null && prefabPools.TryGetValue(key, out prefabPool)) ? prefabPool : null;
        }

        /// <summary>
        /// An instance of the prefab pool named prefabName; null for an unknown name or when the
        /// pool's limit is reached.
        /// </summary>
        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool = GetPrefabPool(prefabName);
            if (prefabPool == null)
            {
                return null;
            }
            return prefabPool.SpawnInstance(Vector3.zero, Quaternion.identity);
        }

        public void Despawn(Transform instance)
        {
            if (instance == null)
            {
                return;
            }
            foreach (PrefabPool prefabPool in prefabPools.Values)
            {
                if (prefabPool.DespawnInstance(instance))
                {
                    return;
                }
            }
            Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }
    }
}
