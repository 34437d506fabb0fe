/// <summary>
/// The flash entering the boss or bonus stage (10004).
/// </summary>
public class SE_G2B : ScreenEffect
{
}
