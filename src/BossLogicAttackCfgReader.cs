/// <summary>
/// Boss Attack logic data, Data/Json/BossLogic/Attack.json.
/// </summary>
public class BossLogicAttackCfgReader : BossLogicCfgReader<BL_AttackData>
{
    public BossLogicAttackCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/Attack.json"; }
    }
}
