/// <summary>
/// The state of a monster or boss.
/// </summary>
public enum EMonsterState
{
    Stand = 0,
    Run,
    Taunt,
    Attack,
    BeAttack,
    Dead,
}
