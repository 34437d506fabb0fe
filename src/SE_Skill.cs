/// <summary>
/// The skill flash (10006); it counts unscaled time, so it runs while the game is paused.
/// </summary>
public class SE_Skill : ScreenEffect
{
}
