using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 龙骑士
/// </summary>
[XmlRoot("root")]
public class DLRoleData : ConfigDataT<DLRoleData>
{
	/// <summary>
	/// Resource path without extension for the hero table.
	/// </summary>
	public static readonly string fileName = "Data/XML/DLXML/DLRoleData";

	public DLRoleData()
	{
    }

    public int id { get; set; }

    public string name { get; set; }

    /// <summary>
    /// 回复道具ID
    /// </summary>
    public List<int> spillGigtID { get; set; }

    public int maxHp { get; set; }

    public int AddPerScore { get; set; }

    /// <summary>
    /// Jump count maps to a vertical float value; a missing element leaves this null.
    /// </summary>
    public Dictionary<int, float> jumpCountY { get; set; }

    public int gravity { get; set; }

    /// <summary>
    /// 跳起攻击次数
    /// </summary>
    public int jumpAttackCount { get; set; }

    /// <summary>
    /// 攻击几次算一次连续攻击
    /// </summary>
    public int AttackCount { get; set; }

    /// <summary>
    /// 武器ID
    /// </summary>
    public int weaponId { get; set; }

    /// <summary>
    /// 武器挂点名字
    /// </summary>
    public List<string> weaponNode { get; set; }

    /// <summary>
    /// 切换ID
    /// </summary>
    public int changerId { get; set; }

    /// <summary>
    /// 未解锁为false,解锁为true
    /// </summary>
    public bool unLock { get; set; }

    /// <summary>
    /// 特效
    /// </summary>
    public Dictionary<string, string> effect { get; set; }

    /// <summary>
    /// 角色音效
    /// </summary>
    public Dictionary<string, string> audio { get; set; }

    /// <summary>
    /// 角色特效节点
    /// </summary>
    public Dictionary<string, string> uiEffectNode { get; set; }
}
