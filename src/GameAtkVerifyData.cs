using System.Xml.Serialization;
using System;

/// <summary>
/// 游戏中攻击数据
/// </summary>
[XmlRoot("root"),Serializable]
public class GameAtkVerifyData : ConfigDataT<GameAtkVerifyData>
{
    /// <summary>
    /// Reads AttackVerifyData.xml under Resources, the same file SystemConfig.AttackVerifyXMlPath
    /// points to.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// 配置路径
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/AttackVerifyData";
    /// <summary>
    /// 构造函数
    /// </summary>
    public GameAtkVerifyData() { }
    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 攻击盒大小X
    /// </summary>
    public float boxSizeX { get; set; }

    /// <summary>
    /// 攻击盒大小Y
    /// </summary>
    public float boxSizeY { get; set; }

    /// <summary>
    /// 攻击盒大小Z
    /// </summary>
    public float boxSizeZ { get; set; }

    /// <summary>
    /// 攻击盒位置X
    /// </summary>
    public float boxPosX { get; set; }

    /// <summary>
    /// 攻击盒位置,Y
    /// </summary>
    public float boxPosY { get; set; }

    /// <summary>
    /// 攻击盒位置,Z
    /// </summary>
    public float boxPosZ { get; set; }

    /// <summary>
    /// 攻击方法名称
    /// </summary>
    public string animMethodName { get; set; }

    /// <summary>
    /// 攻击时间
    /// </summary>
    public float time { get; set; }
}
