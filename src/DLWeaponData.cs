using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 龙骑士武器
/// </summary>
[XmlRoot("root")]
public class DLWeaponData : ConfigDataT<DLWeaponData>
{
	/// <summary>
	/// Resource path without extension for the weapon table.
	/// </summary>
	public static readonly string fileName = "Data/XML/DLXML/DLWeaponData";


	public DLWeaponData()
	{
    }

    /// <summary>
    /// 标识ID
    /// </summary>   
    public int id { get; set; }

    /// <summary>
    /// 武器名称
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 武器种类
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// 武器等级
    /// </summary>
    public string lv { get; set; }

    /// <summary>
    /// 武器描述
    /// </summary>
    public string des { get; set; }

    /// <summary>
    /// 武器资源路径
    /// </summary>
    public string path { get; set; }

    /// <summary>
    /// 属性 数量
    /// </summary>
    public Dictionary<string, int> property { get; set; }

    /// <summary>
    /// 特殊技能
    /// </summary>
    public Dictionary<string, string> specialSkill { get; set; }

    /// <summary>
    /// 商店ID
    /// </summary>
    public int shopid { get; set; }

    /// <summary>
    /// UI提示信息
    /// </summary>
    public string tips { get; set; }
}
