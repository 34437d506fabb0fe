/// <summary>
/// Whether the current bonus space is a boss level (PlayerData.GameBattleBossSpaceState).
/// </summary>
public enum BossTypeValue
{
    IsNormalLevel = 0,
    IsBoss = 1,
}
