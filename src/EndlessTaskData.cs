using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

/// <summary>
/// 无尽模式任务实例
/// </summary>
[Serializable, XmlRoot("root"), StructLayout(LayoutKind.Sequential)]
public struct EndlessTaskData
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="tId">任务类型ID</param>
    /// <param name="cnt">任务目标</param>
    public EndlessTaskData(EnumDataDef.EndlessTaskType tId, int cnt)
    {
        // A struct constructor must assign every auto-property before it returns.
        typeId = tId;
        count = cnt;
    }

    /// <summary>
    /// 任务类型ID
    /// </summary>
    public EnumDataDef.EndlessTaskType typeId { get; set; }


    /// <summary>
    /// 任务目标
    /// </summary>
    public int count { get; set; }
}
