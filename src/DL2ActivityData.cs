using System.Collections.Generic;
using System.Xml.Serialization;
using System;


/// <summary>
/// 道具活动二
/// </summary>
[Serializable, XmlRoot("root")]
public class DL2ActivityData : ConfigDataT<DL2ActivityData>
{
    /// <summary>
    /// Resource path without extension for this activity's table.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DL2ActivityData";


    /// <summary>
    /// 资源id
    /// </summary>
    public string artId { get; set; }

    /// <summary>
    /// 地图id
    /// </summary>
    public string baseMapId { get; set; }

    /// <summary>
    /// 龙蛋数量
    /// </summary>
    public int needEgg { get; set; }

    /// <summary>
    /// 获取方式
    /// </summary>
    public int type { get; set; }
    
    /// <summary>
    /// 道具服务器ID
    /// </summary>
    public int propServerId { get; set; }

    /// <summary>
    /// 每种方式获得物品
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }
}
