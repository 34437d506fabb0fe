/// <summary>
/// Boss Taunt logic data, Data/Json/BossLogic/Taunt.json.
/// </summary>
public class BossLogicTauntCfgReader : BossLogicCfgReader<BL_TauntData>
{
    public BossLogicTauntCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/Taunt.json"; }
    }
}
