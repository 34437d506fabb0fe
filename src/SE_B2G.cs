/// <summary>
/// The flash leaving the boss stage (10005).
/// </summary>
public class SE_B2G : ScreenEffect
{
}
