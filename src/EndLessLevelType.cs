/// <summary>
/// The boss levels of the endless run; each value is the LevelConfig id of that level.
/// </summary>
public enum EndLessLevelType
{
    SeaInBossLevel = 101,
    GrassInBossLevel = 102,
    StoneInBossLevel = 103,
    LeanInBossLevel = 104,
    CandyInBossLevel = 105,
    DreamInBossLevel = 106,
}
