/// <summary>
/// How an attack item (a trap) is triggered.
/// </summary>
public enum EAttackItemTriggerType
{
    None = 0,
}
