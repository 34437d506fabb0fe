/*
 * Abstract obstacle base adding serialized trigger type and show-delay fields.
 */
using UnityEngine;

public abstract class TrapStabObsBase : ObstacleBase
{
    [SerializeField]
    public EAttackItemTriggerType TriggerType;
    [SerializeField]
    public float DelayShow;
}
