/// <summary>
/// The steps of the first-run tutorial, in order.
/// </summary>
public enum ETutorialStep
{
    None = 0,
    StartGame,
    SelectLevel,
    StartLevel,
    StartJump,
    StartAttack,
    FinishAll,
}
