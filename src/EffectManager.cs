using UnityEngine;

/// <summary>
/// Plays the effects "Prefabs/DLEffects/{id}" from the effect pool (SpawnManager.SpawnEffect).
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
    // Effects loaded before a level starts, so the first use does not load them.
    private static readonly string[] PRELOAD_EFFECTS = { EffectNameDef.MagnetEatParticle, EffectNameDef.MonsterAttackEffect, "boss_dead_fx" };

    /// <summary>
    /// Plays the effect on parent: with attach it becomes a child at its origin, else it is only
    /// placed at parent's position. loop marks a looping effect; autoRecycle sends a non-looping
    /// one back to the pool when it ends.
    /// </summary>
    public EffectItem PlayEffect(Transform parent, string id, bool loop = false, bool attach = true, bool autoRecycle = false)
    {
        EffectItem item = Spawn(id, loop, autoRecycle);
        if (item == null || parent == null)
        {
            return item;
        }
        if (attach)
        {
            item.transform.SetParent(parent, false);
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
        }
        else
        {
            item.transform.position = parent.position;
        }
        return item;
    }

    /// <summary>
    /// Plays the effect at a world position, without a parent.
    /// </summary>
    public EffectItem PlayEffect(Vector3 pos, string id, bool loop = false, bool attach = true, bool autoRecycle = false)
    {
        EffectItem item = Spawn(id, loop, autoRecycle);
        if (item != null)
        {
            item.transform.position = pos;
        }
        return item;
    }

    /// <summary>
    /// Spawns and returns each preloaded effect once, so its pool exists.
    /// </summary>
    public void PreloadEffect()
    {
        for (int i = 0; i < PRELOAD_EFFECTS.Length; i++)
        {
            Transform trans = SpawnManager.Instance.SpawnEffect(PRELOAD_EFFECTS[i]);
            if (trans != null)
            {
                SpawnManager.Instance.DespawnEffect(trans);
            }
        }
    }

    private EffectItem Spawn(string id, bool loop, bool autoRecycle)
    {
        Transform trans = SpawnManager.Instance.SpawnEffect(id);
        if (trans == null)
        {
            return null;
        }
        EffectItem item = trans.GetComponent<EffectItem>();
        if (item == null)
        {
            item = trans.gameObject.AddComponent<EffectItem>();
        }
        item.Play(loop, autoRecycle);
        return item;
    }
}
