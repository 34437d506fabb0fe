using UnityEngine;

/// <summary>
/// 基础地图背景配置表
/// </summary>
public class PositionData : AbstractStruct
{
    /// <summary>
    /// 坐标信息
    /// 0，0，0点为玩家镜头开机时间坐标
    /// </summary>
    public Vector3 Position
    {
        // Position relative to the camera's starting point, not an absolute world position.
        get;
        set;
    }

    /// <summary>
    /// 模式状态
    /// </summary>
    public string modeState
    {
        get;
        set;
    }
}
