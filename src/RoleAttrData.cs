/*
 * Holds one role attribute row read by ConfigDataT from Data/XML/RoleAttrData: id, name, starting
 * hp, attack, gold and score bonuses, and a cost item with its amount.
 */
using UnityEngine;

public class RoleAttrData : ConfigDataT<RoleAttrData>
{
    const string CONFIG_PATH = "Data/XML/RoleAttrData";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public string name { get; set; }

    public int initialHp { get; set; } // 角色初始血量
    public int atk { get; set; } // 角色基础攻击力

    public float goldAdd { get; set; } // 角色金币加成
    public float scoreAdd { get; set; }//角色得分加成

    public int costID { get; set; }//消耗的道具/ID
    public int costValue { get; set; }//消耗的道具数量/<0 解锁角色 ，>0 保底次数	
}
