using System.Collections.Generic;
using System.Xml.Serialization;
using System;


/// <summary>
/// 道具活动
/// </summary>
[Serializable, XmlRoot("root")]
public class DL1ActivityData : ConfigDataT<DL1ActivityData>
{
    /// <summary>
    /// Resource path without extension for this activity's table.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DL1ActivityData";


    /// <summary>
    /// 活动道具对应列表
    /// </summary>
    public string propId { get; set; }

    /// <summary>
    /// 活动道具数量
    /// </summary>
    public string propNum { get; set; }

    /// <summary>
    /// 获奖品方式类型
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 每种方式获得物品
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }

    /// <summary>
    /// 道具服务器ID
    /// </summary>
    public int propServerId { get; set; }
}
