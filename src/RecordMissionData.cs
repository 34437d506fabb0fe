/// <summary>
/// 累计任务
/// </summary>
public class RecordMissionData : ConfigDataT<RecordMissionData>
{
    /// <summary>
    /// The table file is MissionRecordData while the class is RecordMissionData; keep the path as
    /// written.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/MissionRecordData";

    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 任务Id
    /// </summary>
    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 任务图标
    /// </summary>
    public string missionIcon
    {
        get;
        set;
    }

    /// <summary>
    /// 任务内容
    /// </summary>
    public string missionContent
    {
        get;
        set;
    }

    /// <summary>
    /// 任务奖励
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> reward
    {
        // Keyed by int, so each reward key appears once per mission.
        get;
        set;
    }

    /// <summary>
    /// 任务参数
    /// </summary>
    public int parameter
    {
        // One int whose meaning depends on the mission type; it is not checked here.
        get;
        set;
    }

    /// <summary>
    /// 图片上面的文本描述id
    /// </summary>
    public int forntId
    {
        // forntId and backId are text ids, not literal strings, so they must exist in the text
        // table.
        get;
        set;
    }

    /// <summary>
    /// 图片下方文本描述id
    /// </summary>
    public int backId
    {
        get;
        set;
    }

    /// <summary>
    /// 跳转UI
    /// </summary>
    public int jumpUI
    {
        get;
        set;
    }
}
