using System.Xml.Serialization;
using System;



/// <summary>
/// 任务大厅里的卡片信息
/// </summary>
[Serializable, XmlRoot("root")]
public class DLCardData : ConfigDataT<DLCardData>
{
    /// <summary>
    /// Resource path without extension for the card table.
    /// </summary>
    public static readonly string fileName = "Data/XML/DLXML/DLCardData";

    /// <summary>
    /// 标识ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 卡片种类
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 名称图片ID
    /// </summary>
    public string nameImage { get; set; }

    /// <summary>
    /// 卡片说明图片ID
    /// </summary>
    public string explanation { get; set; }

    /// <summary>
    /// 音效ID
    /// </summary>
    public string soundId { get; set; }
}
