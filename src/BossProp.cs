/*
 * Pickup prop that holds a serialized boss id and has no behaviour of its own.
 */
using UnityEngine;

public class BossProp : PropsBase
{
    [SerializeField]
    public int CreateBossId;

    
}
