/// <summary>
/// The spawn pools by name: PoolType.ItemPool.ToString() is the pool's name in PoolsManager.
/// </summary>
public enum PoolType
{
    ItemPool,
    RoadPool,
    SceneryPool,
    EffectPool,
    UIPool,
}
