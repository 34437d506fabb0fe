/// <summary>
/// The page TDGamePanel shows: the run HUD (Run), the bonus stage (Lottery), or the plain game page (Game).
/// </summary>
public enum EGamePanelType
{
    Game = 0,
    Run,
    Lottery,
}
