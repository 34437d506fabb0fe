/*
 * Holds one id, type and value row of a global config table, with fileName giving its XML path.
 */
using System.Xml.Serialization;
/// <summary>
/// 配置表
/// </summary>
[XmlRoot("root")]
public class DLGlobalData : ConfigDataT<DLGlobalData>
{
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/DLXML/DLGlobalData";


	public DLGlobalData()
	{
    }

    public int id { get; set; }

    public string type{ get; set; }

    public string value{ get; set; }
}
