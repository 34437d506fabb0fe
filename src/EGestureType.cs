/// <summary>
/// A swipe gesture of the player.
/// </summary>
public enum EGestureType
{
    None = 0,
    Up,
    Down,
    Left,
    Right,
}
