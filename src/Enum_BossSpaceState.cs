/// <summary>
/// The boss-space state values stored in PlayerData.GameBattleBossSpaceState (an int written as
/// (int)BossTypeValue.*). Int constants, so that GameBattleBossSpaceState.Equals(Open) compares
/// numbers: Open is the boss level (BossTypeValue.IsBoss).
/// </summary>
public static class Enum_BossSpaceState
{
    public const int Open = (int)BossTypeValue.IsBoss;
}
