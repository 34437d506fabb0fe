/*
 * Describes one boss config row loaded through ConfigDataT from the XML path in fileName: id,
 * name, resource and head icon paths, height, three logic ids, and string-to-string maps of effect
 * nodes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
/// <summary>
/// Boss表
/// </summary>
[XmlRoot("root")]
public class BossData : ConfigDataT<BossData>
{
	public static readonly string fileName = "Data/XML/BossData";


	public BossData()
	{
    }

    public int id { get; set; }

    public string name { get; set; }

    public string path { get; set; }

    public string headIconPath { get; set; }


    public float height { get; set; }

    public int enterLogic { get; set; }

    public int deadLogic { get; set; }

    public int beAttackLogic { get; set; }

    public Dictionary<string, string> atkEffectNode { get; set; }

    public Dictionary<string, string> idleEffectNode { get; set; }

}
