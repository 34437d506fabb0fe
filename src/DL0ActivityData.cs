using System.Collections.Generic;
using System.Xml.Serialization;
using System;

/// <summary>
/// 蛋蛋
/// </summary>
[Serializable, XmlRoot("root")]
public class DL0ActivityData : ConfigDataT<DL0ActivityData>
{
    /// <summary>
    /// Resource path without extension for the egg activity table.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DL0ActivityData";


    /// <summary>
    ///可获得资源的倒计时时间
    /// </summary>
    public int time { get; set; }

    /// <summary>
    /// 每种捡蛋数获得物品
    /// </summary>
    public Dictionary<int, int> perGetItem { get; set; }

    /// <summary>
    /// 最后捡到蛋获得物品概率
    /// </summary>
    public List<int> percentage { get; set; }
}
