/// <summary>
/// The logic of a 2D monster.
/// </summary>
public enum EMONSTER2D_LOGIC
{
    None = 0,
}
