/// <summary>
/// Boss Enter logic data, Data/Json/BossLogic/Enter.json.
/// </summary>
public class BossLogicEnterCfgReader : BossLogicCfgReader<BL_EnterData>
{
    public BossLogicEnterCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/Enter.json"; }
    }
}
