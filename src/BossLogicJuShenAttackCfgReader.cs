/// <summary>
/// Boss JuShenAttack logic data, Data/Json/BossLogic/JuShenAttack.json.
/// </summary>
public class BossLogicJuShenAttackCfgReader : BossLogicCfgReader<BL_AttackData>
{
    public BossLogicJuShenAttackCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/JuShenAttack.json"; }
    }
}
