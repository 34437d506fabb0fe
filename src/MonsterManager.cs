/*
 * Keeps two registries, monsters and spawners, filled through the Register and Unregister calls,
 * which ignore a null or a repeat. LateUpdate takes the frame's delta and walks copies of both
 * lists, so a recycle that unregisters during the walk does not disturb it; null entries are
 * purged afterwards. Show, Hide and Release walk copies the same way, and Release empties both
 * lists when it is done.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the running monsters (from Section) and the spawner items dropped by monsters, and does
/// for them what Section does for its items: every LateUpdate their ItemUpdate and GetItem(role
/// minus item). Those left far behind the role are recycled.
/// </summary>
public class MonsterManager
{
    /// <summary>
    /// Distance in z, role minus item, past which an item counts as left behind: with the role at z
    /// 100, an item at z 65 gives 35 and is recycled, while one at z 75 gives 25 and stays.
    /// </summary>
    private const float RECYCLE_BEHIND_DISTANCE = 30f;

    /// <summary>
    /// Made on the first read of Instance and kept for the rest of the run; it is a plain class, so
    /// no scene object owns it.
    /// </summary>
    private static MonsterManager mInstance;

    private List<MonsterBase> mMonsterList = new List<MonsterBase>();
    private List<SpawnerBase> mItemList = new List<SpawnerBase>();

    public static MonsterManager Instance
    {
        get
        {
            if (null == mInstance)
            {
                mInstance = new MonsterManager();
            }
            return mInstance;
        }
    }

    public void RegisterMonster(MonsterBase monster)
    {
        if (null != monster && !mMonsterList.Contains(monster))
        {
            mMonsterList.Add(monster);
        }
    }

    public void UnregisterMonster(MonsterBase monster)
    {
        mMonsterList.Remove(monster);
    }

    public void RegisterItem(SpawnerBase item)
    {
        if (null != item && !mItemList.Contains(item))
        {
            mItemList.Add(item);
        }
    }

    public void UnregisterItem(SpawnerBase item)
    {
        mItemList.Remove(item);
    }

    public void ShowMonster()
    {
        foreach (MonsterBase monster in mMonsterList.ToArray())
        {
            if (null != monster)
            {
                monster.Show();
            }
        }
        foreach (SpawnerBase item in mItemList.ToArray())
        {
            if (null != item)
            {
                item.Show();
            }
        }
    }

    public void HideMonster()
    {
        foreach (MonsterBase monster in mMonsterList.ToArray())
        {
            if (null != monster)
            {
                monster.Hide();
            }
        }
        foreach (SpawnerBase item in mItemList.ToArray())
        {
            if (null != item)
            {
                item.Hide();
            }
        }
    }

    public void LateUpdate(float deltaTime)
    {
        Role role = RoleService.Instance.GetRunningRole();
        // With no running role, nothing is updated and null entries are not purged this frame.
        if (null == role)
        {
            return;
        }
        Vector3 rolePos = role.transform.position;
        // Copies: an update can recycle (unregister) an item.
        foreach (MonsterBase monster in mMonsterList.ToArray())
        {
            UpdateItem(monster, rolePos, deltaTime);
        }
        foreach (SpawnerBase item in mItemList.ToArray())
        {
            UpdateItem(item, rolePos, deltaTime);
        }
        // Entries that became null during the walk are dropped here rather than inside the loops.
        mMonsterList.RemoveAll(m => null == m);
        mItemList.RemoveAll(i => null == i);
    }

    private void UpdateItem(ItemBase item, Vector3 rolePos, float deltaTime)
    {
        // Items that are inactive or not initialized are neither updated nor checked for contact
        // or distance.
        if (null == item || !item.mInit || !item.gameObject.activeInHierarchy)
        {
            return;
        }
        item.ItemUpdate(deltaTime);
        // ItemUpdate may recycle the item, which clears mInit; contact and distance are then
        // skipped.
        if (!item.mInit)
        {
            return;
        }
        Vector3 dis = rolePos - item.transform.position;
        item.GetItem(dis);
        // GetItem can also recycle the item, so mInit is checked again to avoid a second Recycle.
        if (item.mInit && dis.z > RECYCLE_BEHIND_DISTANCE)
        {
            item.Recycle(true);
        }
    }

    /// <summary>
    /// Recycles every monster and spawner (leaving a level).
    /// </summary>
    public void Release()
    {
        foreach (MonsterBase monster in mMonsterList.ToArray())
        {
            if (null != monster && monster.mInit)
            {
                monster.Recycle(true);
            }
        }
        foreach (SpawnerBase item in mItemList.ToArray())
        {
            if (null != item && item.mInit)
            {
                item.Recycle(true);
            }
        }
        // Clearing also drops entries that were not initialized and so were not recycled above.
        mMonsterList.Clear();
        mItemList.Clear();
    }
}
