/// <summary>
/// The kind of play a game state runs: menus, a normal level, or the endless run.
/// </summary>
public enum EGameMode
{
    UI = 0,
    NormalGame,
    EndlessGame,
}
