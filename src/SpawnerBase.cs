/*
 * Spawns a configured item group once and then removes itself. The first OnItemUpdate after OnInit
 * sets mSpawned, runs Spawn and recycles the spawner, and OnRecycle unregisters it from
 * MonsterManager. For each entry in the group, Spawn asks SpawnManager for an item under the
 * parent section's name. It hands monsters to MonsterManager and every other item to the section.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item that drops an item group (ItemGroupData mSpawnId) into its parent section, laid out by
/// mAlignMode, on its first update (its owner places it after Init), then returns to the pool.
/// </summary>
public class SpawnerBase : ItemBase
{
    [SerializeField]
    public int mSpawnId;
    [SerializeField]
    public ItemSpawnerHelper.AlignMode mAlignMode = ItemSpawnerHelper.AlignMode.Linear;

    private bool mSpawned;

    protected override void OnInit()
    {
        base.OnInit();
        mSpawned = false;
    }

    protected override void OnItemUpdate(float deltaTime)
    {
        base.OnItemUpdate(deltaTime);
        // mSpawned is reset only in OnInit, so a pooled spawner spawns again each time it is
        // initialised.
        if (mSpawned)
        {
            return;
        }
        mSpawned = true;
        Spawn();
        Recycle(true);
    }

    protected override void OnRecycle()
    {
        base.OnRecycle();
        MonsterManager.Instance.UnregisterItem(this);
    }

    private void Spawn()
    {
        Section section = pParentSection;
        // With no section or no group, nothing is spawned, but OnItemUpdate still recycles the
        // spawner.
        if (null == section)
        {
            return;
        }
        List<ItemContentStru> group = ItemGroupData.Instance.GetContentList(mSpawnId);
        if (null == group)
        {
            return;
        }
        for (int i = 0; i < group.Count; ++i)
        {
            ItemContentStru info = group[i];
            Transform t = SpawnManager.Instance.SpawnItem(section.pSectionName, info.id, 5);
            if (null == t)
            {
                continue;
            }
            ItemBase item = t.GetComponent<ItemBase>();
            // A spawned object without an ItemBase goes straight back to SpawnManager and is
            // skipped.
            if (null == item)
            {
                SpawnManager.Instance.DespawnItem(t);
                continue;
            }
            t.parent = null;
            item.SetParentSection(section);
            item.Init();
            // The offset comes from the align mode, the index i, the group size and the entry's
            // own pos, and it is added to the spawner's position.
            t.position = transform.position + ItemSpawnerHelper.GetOffset(mAlignMode, i, group.Count, info.pos);
            t.rotation = Quaternion.identity;
            t.localScale = Vector3.one;
            if (item.pItemType == EItemType.Monster)
            {
                MonsterManager.Instance.RegisterMonster(item as MonsterBase);
            }
            else
            {
                section.AddItem(item);
            }
        }
    }
}
