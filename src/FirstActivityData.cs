using System.Xml.Serialization;
using System.Collections.Generic;
using System;

/// <summary>
/// 活动一
/// </summary>
[XmlRoot("root"), Serializable]
public class FirstActivityData : ConfigDataT<FirstActivityData>
{
    /// <summary>
    /// Same shape as FifthActivityData, but it reads a separate file.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;

    private const string CONFIG_PATH = "Data/XML/FirstActivityData";

    /// <summary>
    /// 构造函数
    /// </summary>
    public FirstActivityData()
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
    /// 播报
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
