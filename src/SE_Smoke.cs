/// <summary>
/// Smoke over the screen (10001).
/// </summary>
public class SE_Smoke : ScreenEffect
{
}
