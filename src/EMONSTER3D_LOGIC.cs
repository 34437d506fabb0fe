/// <summary>
/// The logic of a 3D monster.
/// </summary>
public enum EMONSTER3D_LOGIC
{
    None = 0,
}
