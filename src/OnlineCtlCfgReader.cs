/// <summary>
/// Online switches reader; it has no table and nothing reads it.
/// </summary>
public class OnlineCtlCfgReader : CfgCollector
{
    public OnlineCtlCfgReader()
    {
    }
}
