/// <summary>
/// The kind of an item placed on the track (None until a subclass sets it).
/// </summary>
public enum EItemType
{
    None = 0,
    Monster,
    Obstacle,
    BattleSpace,
    Gift,
}
