using System.Xml.Serialization;
/// <summary>
/// 钻石奖励
/// </summary>
[XmlRoot("root")]
public class DiamondAwardData : ConfigDataT<DiamondAwardData>
{
	/// <summary>
	/// fileName is tied to the private constant, so the path lives in one place.
	/// </summary>
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/DiamondAwardData";
	/// <summary>
    /// 构造函数
    /// </summary>
	public DiamondAwardData()
	{
    }

    /// <summary>
    /// 标识Id
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 间隔时间
    /// </summary>
    public int gapTime { get; set; }

    /// <summary>
    /// 获取奖励类型
    /// </summary>
    public int gainType { get; set; }

    /// <summary>
    /// 获取奖励值
    /// </summary>
    public int gainValue { get; set; }

    /// <summary>
    /// 解锁关卡
    /// </summary>
    public int unlockLevel { get; set; }
}
