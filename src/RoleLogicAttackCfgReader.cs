/*
 * Loads role attack entries from a JSON text asset with LitJson into an RL_Attack_List and looks
 * them up by id. Until a load succeeds, mList is an empty holder whose attackDataList is null.
 */
using LitJson;

/// <summary>
/// 战士子弹数据读取类;
/// </summary>
public class RoleLogicAttackCfgReader : CfgCollector {
    private const string CONFIG_PATH = "Data/Json/RoleLogic/Attack/RoleAttack.json";
    private RL_Attack_List mList = new RL_Attack_List();


    /// <summary>
    /// 构造函数;
    /// </summary>
    public RoleLogicAttackCfgReader()
    {
    }

    /// <summary>
    /// 初始化读取配置表;
    /// </summary>
    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset asset = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (asset != null) {
            // The parsed object replaces the initial holder, and only this parsed object is kept
            // once the asset is destroyed.
            mList = JsonMapper.ToObject<RL_Attack_List>(asset.pText.text);
            //Destroy and release memory
            asset.Destroy();
        } else {
            // On a missing asset the previous mList stays in place and the failure is only logged.
            Logger.Error("RL_Attack load Failed!!! path ="+ CONFIG_PATH);
            return;
        }
    }
    /// <summary>
    /// Clear this.Cfg;
    /// </summary>
    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        if (mList != null) {
            mList.Clear();
        }
    }

    /// <summary>
    /// 根据ID获取相应的数据;
    /// </summary>
    /// <param name="id">标识</param>
    /// <returns></returns>
    public RL_AttackData GetData(int id)
    {
        if (mList == null)
            return null;
        // Returns the first entry whose id matches, or null when none does.
        for (int i = 0; i < mList.attackDataList.Count; i++) {
            if (mList.attackDataList[i].id == id)
                return mList.attackDataList[i];
        }
        return null;
    }
}
