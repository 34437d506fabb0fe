/// <summary>
/// What a monster does when the role comes near.
/// </summary>
public enum EMonsterBehaviour
{
    Stand = 0,
    RunAway,
    DropObstacle,
}
