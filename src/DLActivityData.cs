using System.Xml.Serialization;
/// <summary>
/// 活动大类
/// </summary>
[XmlRoot("root")]
public class DLActivityData : ConfigDataT<DLActivityData>
{
	/// <summary>
	/// Resource path without extension for the activity category table.
	/// </summary>
	public static readonly string fileName = "Data/XML/DLXML/DLActivityData";


	public DLActivityData()
	{
    }

    /// <summary>
    /// Key used to find an activity entry; it should be unique in the data.
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 活动头像
    /// </summary>
    public string headImg { get; set; }

    /// <summary>
    /// 活动内容
    /// </summary>
    public string content { get; set; }

    /// <summary>
    /// 活动说明
    /// </summary>
    public string explanation { get; set; }

}
