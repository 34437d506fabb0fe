using System.Xml.Serialization;

using UnityEngine;
/// <summary>
/// 配置表
/// </summary>
[XmlRoot("root")]
public class GlobalData : ConfigDataT<GlobalData>
{
	/// <summary>
	/// fileName is tied to the private constant, so the path lives in one place.
	/// </summary>
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/GlobalData";

	/// <summary>
	/// 构造函数
	/// </summary>
	public GlobalData()
	{
    }

    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public string type{get;set;}

    /// <summary>
    /// 值
    /// </summary>
    public string value{get;set;}
}
