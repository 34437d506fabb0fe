/// <summary>
/// Loading tips reader; it has no table and nothing reads it.
/// </summary>
public class LoadingTipsCfgReader : CfgCollector
{
    public LoadingTipsCfgReader()
    {
    }
}
