/// <summary>
/// Boss BeAttack logic data, Data/Json/BossLogic/BeAttack.json.
/// </summary>
public class BossLogicBeAttackCfgReader : BossLogicCfgReader<BL_BeAttackData>
{
    public BossLogicBeAttackCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/BeAttack.json"; }
    }
}
