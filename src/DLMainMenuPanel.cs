/// <summary>
/// Old main menu, under which the daily card (DLCardPanel) pops up; like MainPanel, its BtnStart opens
/// the role hub (DLRushModPanel).
/// </summary>
public class DLMainMenuPanel : MainPanel
{
}
