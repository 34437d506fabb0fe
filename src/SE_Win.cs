/// <summary>
/// The victory flash (10002).
/// </summary>
public class SE_Win : ScreenEffect
{
}
