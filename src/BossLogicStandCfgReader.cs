/// <summary>
/// Boss Stand logic data, Data/Json/BossLogic/Stand.json.
/// </summary>
public class BossLogicStandCfgReader : BossLogicCfgReader<BL_StandData>
{
    public BossLogicStandCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/Stand.json"; }
    }
}
