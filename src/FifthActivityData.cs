using System.Xml.Serialization;
using System.Collections.Generic;
using System;

/// <summary>
/// 活动五
/// </summary>
[XmlRoot("root"), Serializable]
public class FifthActivityData : ConfigDataT<FifthActivityData>
{
    /// <summary>
    /// fileName is the single public path used to load this table.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;

    private const string CONFIG_PATH = "Data/XML/FifthActivityData";

    /// <summary>
    /// 构造函数
    /// </summary>
    public FifthActivityData()
    {
    }

    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 每次活动获取到的奖励的类型和数量
    /// </summary>
    public Dictionary<int, int> Reward { get; set; }

    /// <summary>
    /// 介绍
    /// </summary>
    public string Tip { get; set; }

    /// <summary>
    /// 每次活动所耗费的时间
    /// </summary>
    public int Time { get; set; }

    /// <summary>
    /// 对应活动计时器表中的ID标识
    /// </summary>
    public int ActivityTimeID { get; set; }

}
