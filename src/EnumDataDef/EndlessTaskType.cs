namespace EnumDataDef
{
    /// <summary>
    /// What an endless-run task counts.
    /// </summary>
    public enum EndlessTaskType
    {
        Distance = 0,
        MonsterKill,
        Score,
    }
}
