/// <summary>
/// The stage opening and the bonus-stage transition (10007).
/// </summary>
public class SE_GameOpenning : ScreenEffect
{
}
