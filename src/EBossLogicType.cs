/// <summary>
/// A boss logic, in the order of a boss's life. The values are the logicType numbers of the boss logic config (Data/Json/BossLogic).
/// </summary>
public enum EBossLogicType
{
    Enter = 0,
    Stand = 1,
    Taunt = 2,
    Attack = 3,
    BeAttack = 4,
    Dead = 5,
}
