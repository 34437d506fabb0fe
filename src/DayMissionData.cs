using System.Collections.Generic;
using System.Xml.Serialization;
/// <summary>
/// 日常任务
/// </summary>
[XmlRoot("root")]
public class DayMissionData : ConfigDataT<DayMissionData>
{
	/// <summary>
	/// fileName points to the MissionDayData file, whose name differs from the class name.
	/// </summary>
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/MissionDayData";
    /// <summary>
    /// 构造函数
    /// </summary>
	public DayMissionData()
	{
    }

    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 任务图标
    /// </summary>
    public string missionIcon { get; set; }

    /// <summary>
    /// 任务内容
    /// </summary>
    public string missionContent { get; set; }

    /// <summary>
    /// 奖励
    /// </summary>
    public Dictionary<int, int> reward { get; set; }

    /// <summary>
    /// 参数
    /// </summary>
    public int parameter { get; set; }

    /// <summary>
    /// 跳转UI
    /// </summary>
    public int jumpUI { get; set; }
}
