/// <summary>
/// Boss MoreFaceAttack logic data, Data/Json/BossLogic/MoreFaceAttack.json.
/// </summary>
public class BossLogicMoreFaceAttackCfgReader : BossLogicCfgReader<BL_AttackData>
{
    public BossLogicMoreFaceAttackCfgReader()
    {
    }

    protected override string ConfigPath
    {
        get { return "Data/Json/BossLogic/MoreFaceAttack.json"; }
    }
}
