/// <summary>
/// A listener of PropManager: told about props, HP and score events during a run.
/// </summary>
public interface IProp
{
    void PropDetailInfo(DLPropTotalInfo info);
}
