/// <summary>
/// The dash speed lines (10008).
/// </summary>
public class SE_Dash : ScreenEffect
{
}
