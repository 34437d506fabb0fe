namespace EnumDataDef
{
    /// <summary>
    /// How the role died: hit an obstacle in front, or fell off the road.
    /// </summary>
    public enum DeadType
    {
        FrontColliderDead = 0,
        OutOfRoadDead,
    }
}
