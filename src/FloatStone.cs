using System.Xml.Serialization;
/// <summary>
/// 起伏石头
/// </summary>
[XmlRoot("root"), System.Serializable]
public class FloatStone : ConfigDataT<FloatStone>
{
    /// <summary>
    /// The constant is declared before fileName, so fileName is initialized with the path.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/FloatStone";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 构造函数
    /// </summary>
    public FloatStone()
    {

    }

    ///<summary>
    ///X轴位置
    ///</summary>
    public int PositionX { get; set; }

    ///<summary>
    ///Y轴位置
    ///</summary>
    public int PositionY { get; set; }

}
