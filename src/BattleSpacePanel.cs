/// <summary>
/// Old battle-space HUD: the in-run HUD of the battle space, with the same pause button and resume
/// countdown (StartNumFlash) as DLGamePanel.
/// </summary>
public class BattleSpacePanel : DLGamePanel
{
}
