using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物数据
/// </summary>
public class PetData : ConfigDataT<PetData>
{
    /// <summary>
    /// Resource path of the pet table; renaming the asset without updating this breaks loading.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/PetData";

    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// id
    /// </summary>
    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 名字
    /// </summary>
    public string name
    {
        get;
        set;
    }

    /// <summary>
    /// 是否需要解锁
    /// </summary>
    public bool unlock
    {
        get;
        set;
    }

    /// <summary>
    /// 解锁消耗品类型
    /// </summary>
    public int costType
    {
        get;
        set;
    }

    /// <summary>
    /// 解锁消耗品值
    /// </summary>
    public int costValue
    {
        get;
        set;
    }

    /// <summary>
    /// 默认质量
    /// </summary>
    public int grade
    {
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

    /// <summary>
    /// 技能解锁需要阶数
    /// </summary>
    public List<int> skillLockGrade
    {
        // Presumably parallel to skill, one entry per skill; the code does not enforce that the
        // two line up.
        get;
        set;
    }

    /// <summary>
    /// 技能ID 与 上限次数
    /// </summary>
    public Dictionary<int, int> skill { get; set; }
    
    /// <summary>
    /// 进阶需求消耗信息（经验要求）
    /// </summary>
    public List<int> exp
    {
        // A list per pet, so its length, not a constant, sets how many advancement steps exist.
        get;
        set;
    }

    /// <summary>
    /// 出场音效
    /// </summary>
    public string selfhoodSound
    {
        get;
        set;
    }

    /// <summary>
    /// 进阶可获得礼包
    /// </summary>
    public List<int> spillGiftId
    {
        // Null unless the table supplies it; check before indexing.
        get;
        set;
    }
}
