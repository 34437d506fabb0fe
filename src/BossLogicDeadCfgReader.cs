/// <summary>
/// Boss Dead logic data, Data/Json/BossLogic/Dead.json.
/// </summary>
public class BossLogicDeadCfgReader : BossLogicCfgReader<BL_DeadData>
{
    public BossLogicDeadCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/Dead.json"; }
    }
}
