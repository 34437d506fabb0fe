// Stands in for PathologicalGames PrefabPool (the PoolManager asset): the instances of one prefab,
// spawned and despawned; a despawned instance is inactive and is reused by the next spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public bool preloadInstances = false;
        public int preloadAmount = 1;
        /// <summary>
        /// With limitInstances, no more than limitAmount instances exist; a spawn past that gives
        /// null, or with limitFIFO reuses the oldest spawned one.
        /// </summary>
        public bool limitInstances = false;
        public int limitAmount = 100;
        public bool limitFIFO = false;

        public SpawnPool spawnPool;

        public readonly List<Transform> spawned = new List<Transform>();
        public readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        public int totalCount
        {
            get { return spawned.Count + despawned.Count; }
        }

        internal void PreloadInstances()
        {
            if (!preloadInstances)
            {
                return;
            }
            int amount = preloadAmount;
            if (limitInstances && amount > limitAmount)
            {
                amount = limitAmount;
            }
            while (totalCount < amount)
            {
                Transform instance = MakeInstance();
                if (instance == null)
                {
                    return;
                }
                instance.gameObject.SetActive(false);
                despawned.Add(instance);
            }
        }

        internal Transform SpawnInstance(Vector3 position, Quaternion rotation)
        {
            RemoveDestroyed();
            Transform instance = null;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
            }
            else if (limitInstances && totalCount >= limitAmount)
            {
                if (!limitFIFO || spawned.Count == 0)
                {
                    return null;
                }
                instance = spawned[0];
                spawned.RemoveAt(0);
            }
            else
            {
                instance = MakeInstance();
                if (instance == null)
                {
                    return null;
                }
            }
            spawned.Add(instance);
            if (spawnPool != null)
            {
                instance.SetParent(spawnPool.group, false);
            }
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            return instance;
        }

        internal bool DespawnInstance(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                return despawned.Contains(instance);
            }
            if (instance == null)
            {
                return true;
            }
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
            if (spawnPool != null)
            {
                instance.SetParent(spawnPool.group, false);
            }
            return true;
        }

        private Transform MakeInstance()
        {
            if (prefab == null)
            {
                return null;
            }
            GameObject copy = Object.Instantiate<GameObject>(prefab.gameObject);
            copy.name = prefab.name + (totalCount + 1).ToString("000");
            if (spawnPool != null)
            {
                copy.transform.SetParent(spawnPool.group, false);
            }
            return copy.transform;
        }

        /// <summary>
        /// Drops instances that were destroyed while out of the pool (with a scene, or by a caller).
        /// </summary>
        private void RemoveDestroyed()
        {
            spawned.RemoveAll(t => t == null);
            despawned.RemoveAll(t => t == null);
        }
    }
}
