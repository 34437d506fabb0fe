using System.Collections.Generic;
using System.Xml.Serialization;
using System;


/// <summary>
/// 通关星奖励
/// </summary>
[Serializable, XmlRoot("root")]
public class DLPassStar : ConfigDataT<DLPassStar>
{
    /// <summary>
    /// Resource path without extension; id holds the star count required.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DLPassStar";


    /// <summary>
    /// 星数
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 获得物品
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }
}
