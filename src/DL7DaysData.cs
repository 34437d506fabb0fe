using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 七日活动
/// </summary>
[XmlRoot("root")]
public class DL7DaysData : ConfigDataT<DL7DaysData>
{
	/// <summary>
	/// Resource path without extension for the seven-day table.
	/// </summary>
	public static readonly string fileName = "Data/XML/DLXML/DL7DaysData";
	public DL7DaysData()
	{
    }

    /// <summary>
    /// 获取奖励方式
    /// </summary>
    public Dictionary<int, int> reward { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string titleId { get; set; }

    /// <summary>
    /// 美术图
    /// </summary>
    public string artId { get; set; }

    /// <summary>
    /// 显示的获得物品图片数组
    /// </summary>
    public List<int> showGetItem { get; set; }

    /// <summary>
    /// 天数
    /// </summary>
    public int searchID { get; set; }
}
