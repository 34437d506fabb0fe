using UnityEngine;

/// <summary>
/// 宠物零食数据
/// </summary>
public class PetFoodData : ConfigDataT<PetFoodData>
{
    /// <summary>
    /// Resource path of the pet snack table; keep it matching the asset location.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/PetFoodData";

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
    /// tips
    /// </summary>
    public string tips
    {
        get;
        set;
    }

    /// <summary>
    /// 上升品阶
    /// </summary>
    public int upOneGrade
    {
        // A plain int with no range check here; any clamping has to happen where it is applied.
        get;
        set;
    }

    /// <summary>
    /// 经验加成
    /// </summary>
    public int expAdd
    {
        get;
        set;
    }

    /// <summary>
    /// 花费的消耗品ID
    /// </summary>
    public int costID
    {
        // Pairs with costValue: together they give the cost of one snack.
        get;
        set;
    }

    /// <summary>
    /// 花费消耗品的数量
    /// </summary>
    public int costValue
    {
        get;
        set;
    }
}
