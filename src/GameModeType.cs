/// <summary>
/// The saved game mode (LocalSetting.GameMode, 1 by default). CreateSectionManager builds the
/// current pass's own map (PassData.MapId) under GAME_ENDLESS, so the default is that member.
/// </summary>
public enum GameModeType
{
    GAME_ENDLESS = 1,
}
