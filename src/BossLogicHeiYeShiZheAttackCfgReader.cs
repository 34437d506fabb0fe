/// <summary>
/// Boss HeiYeShiZheAttack logic data, Data/Json/BossLogic/HeiYeShiZheAttack.json.
/// </summary>
public class BossLogicHeiYeShiZheAttackCfgReader : BossLogicCfgReader<BL_AttackData>
{
    public BossLogicHeiYeShiZheAttackCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/HeiYeShiZheAttack.json"; }
    }
}
