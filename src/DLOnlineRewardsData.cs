using System.Collections.Generic;
using System.Xml.Serialization;
using System;

/// <summary>
/// 在线奖励
/// </summary>
[Serializable, XmlRoot("root")]
public class DLOnlineRewardsData : ConfigDataT<DLOnlineRewardsData>
{
    /// <summary>
    /// Resource path without extension for the online reward table.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DLOnlineRewardsData";


    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 获取奖励方式
    /// </summary>
    public Dictionary<int, int> reward { get; set; }
}
