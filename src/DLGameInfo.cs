/// <summary>
/// The kind of event a DLPropTotalInfo carries.
/// </summary>
public enum DLGameInfo
{
    HP_S = 0,
    HP_M,
    HP_Add,
    PropStar,
    UIScore,
    BossAppear,
    BossHd,
}
