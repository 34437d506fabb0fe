using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loaded from Data/XML/RoleData; each property is filled from the field of the same name in the
/// config.
/// </summary>
public class RoleData : ConfigDataT<RoleData>
{
    const string CONFIG_PATH = "Data/XML/RoleData";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public string name { get; set; }
    /// <summary>
    /// 技能列表
    /// </summary>
    public List<int> skillList { get; set; }
    /// <summary>
    /// 技能开放等级
    /// </summary>
    public List<int> skillLockGrade { get; set; }

    /// <summary>
    /// 消耗道具类型 0：免费 1：宝石 2:金币 3：兑换码*/
    /// </summary>
    public int costType { get; set; }

    /// <summary>
    /// Amount paid in the currency picked by costType; costType 0 means free.
    /// </summary>
    public int costValue { get; set; }
    /// <summary>
    /// 最大等级
    /// </summary>
    public int maxGrde { get; set; }
    /// <summary>
    /// 改版后去掉
    /// </summary>
    public int changerId { get; set; }
    /// <summary>
    /// 有效距离（角色动作的有效范围）
    /// </summary>
    public float multiple { get; set; }
    /// <summary>
    /// Keyed by int with a float value; the shown code does not say what the key counts.
    /// </summary>
    public Dictionary<int, float> jumpCountY { get; set; }

    //语音
    public Dictionary<string, string> audio { get; set; }

    //模型
    public Dictionary<string,string> effect { get; set; }

    //解锁状态
    public bool unLock { get; set; }

    //最大血量
    public int maxHp { get; set; }

    //加分比例
    public float scoreAdd { get; set; }
    
    /// <summary>
    /// 金币加成
    /// </summary>
    public float goldAdd { get; set; }

    /// <summary>
    /// 允许连续 空中攻击次数
    /// </summary>
    public int jumpAttackCount { get; set; }
    /// <summary>
    /// 允许连续 地面攻击次数
    /// </summary>
    public int groundAtkCount { get; set; }

    /// <summary>
    /// 重力倍数
    /// </summary>
    public int gravity { get; set; }

    /// <summary>
    /// 角色的基础攻击力
    /// </summary>
    public int atk { get; set; }
    /// <summary>
    /// 随机声音
    /// </summary>
    public Dictionary<int, string> selfhoodSound { get; set; }

    /// <summary>
    /// UI界面上角色出现的特效
    /// </summary>
    public Dictionary<string, string> uiEffectNode { get; set; }

    /// <summary>
    /// Ids listed per role; what each id refers to is not defined here.
    /// </summary>
    public List<int> spillGiftId { get; set; }
    
}
