using UnityEngine;

/// <summary>
/// 宠物技能数据
/// </summary>
public class PetSkillData : ConfigDataT<PetSkillData>
{
    /// <summary>
    /// Resource path of the pet skill table, which holds only an id and text.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/PetSkillData";

    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// id
    /// </summary>
    public int id
    {
        // Matches the keys used in PetData.skill.
        get;
        set;
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string tips
    {
        get;
        set;
    }
}
