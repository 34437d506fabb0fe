using System.Xml.Serialization;
/// <summary>
/// 游戏模式
/// </summary>
[XmlRoot("root")]
public class GameModeData : ConfigDataT<GameModeData>
{
    /// <summary>
    /// 配置路径
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/GameModeData";
    /// <summary>
    /// fileName is the single public path used to load this table.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// 构造函数
    /// </summary>
    public GameModeData()
    {

    }
    /// <summary>
    /// 游戏模式
    /// </summary>
    public string gameMode { get; set; }

    /// <summary>
    /// 道具ID
    /// </summary>
    public int propId { get; set; }

    /// <summary>
    /// 道具图标
    /// </summary>
    public string iconName { get; set; }

    /// <summary>
    /// 道具显示数量
    /// </summary>
    public int numShow { get; set; }

    /// <summary>
    /// 技能模式描述
    /// </summary>
    public string des { get; set; }

    /// <summary>
    /// 搜索Id
    /// </summary>
    public int searchId { get; set; }
}
