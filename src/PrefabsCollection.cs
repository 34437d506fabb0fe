/*
 * Holds two serialized lists of prefab transforms, one for items and one for roads. A lookup
 * returns a new instantiated copy of the first entry whose object name matches, or null when
 * nothing matches. The component also runs in edit mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[ExecuteInEditMode]
public class PrefabsCollection : MonoBehaviour
{
    public bool refreshRoadPrefabs=false;
    public bool refreshItemPrefabs=false;
    [SerializeField]
    public List<Transform> itemPrefabs = new List<Transform>();
    [SerializeField]
    public List<Transform> roadprefabs = new List<Transform>();
    public Transform getItemTransformByName(string name)
    {
        // The scan matches names exactly and is case-sensitive. An entry whose check throws, such
        // as an empty slot, is logged and skipped, so later entries are still tried.
        for (int i = 0; i < itemPrefabs.Count; i++)
        {
            try
            {
                if (itemPrefabs[i].name.Equals(name))
                {
                    return GameObject.Instantiate(itemPrefabs[i]);
                }
            }
            catch
            {
                Logger.Error("error in  " + (itemPrefabs[i] != null ? itemPrefabs[i].name : "entry " + i));
            }
        }
        return null;
    }

    public Transform getRoadTransformByName(string name)
    {
        for (int i = 0; i < roadprefabs.Count; i++)
        {
            if (roadprefabs[i].name.Equals(name))
            {
                // Each call makes a new scene copy, so the stored prefab itself is never returned.
                return GameObject.Instantiate(roadprefabs[i]);
            }
        }
        return null;
    }
}
