/*
 * Holds one XML-serialized attack record under root element root: an id, hitbox size and position
 * per axis, a time and an animation method name.
 */
using System.Xml.Serialization;
/// <summary>
/// 攻击数据
/// </summary>
[XmlRoot("root")]
public class AttackVerifyData
{
    public AttackVerifyData() { }

    public int _id { get; set; }

    public float boxSizeX_f { get; set; }

    public float boxSizeY_f { get; set; }

    public float boxSizeZ_f { get; set; }


    public float boxPosX_f { get; set; }

    public float boxPosY_f { get; set; }

    public float boxPosZ_f { get; set; }


    public float time_f { get; set; }


    public string animMethodName_s { get; set; }
}
