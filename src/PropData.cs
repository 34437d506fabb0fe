using System.Collections.Generic;

/// <summary>
/// 道具数据
/// </summary>
public class PropData:ConfigDataT<PropData>
{
    /// <summary>
    /// Unlike the other tables, this path is written inline, and there is no id property here.
    /// </summary>
    static public readonly string fileName = "Data/XML/PropData";
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    
    /// <summary>
    /// 类型-影响到资源加载
    /// </summary>
    public string type
    {
        // A string used to pick resources, so values must match asset naming exactly.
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
    /// 计算飘蛋糕的值
    /// </summary>
    public bool fly
    {
        // Gates the floating cake calculation; flytime is read alongside it.
        get;
        set;
    }
    /// <summary>
    /// 获得时间
    /// </summary>
    public int flytime
    {
        get;
        set;
    }
    
    /// <summary>
    /// 游戏得到的分数
    /// </summary>
    public int getScore { get; set; }
    
    /// <summary>
    /// 基于基础时间下的持续时间
    /// </summary>
    public int basisTime
    {
        get;
        set;
    }

    /// <summary>
    /// 获得的金币
    /// </summary>
    public int getGold
    {
        get;
        set;
    }

    /// <summary>
    /// UI数据展示的分数
    /// </summary>
    public int uiScore
    {
        get;
        set;
    }

    /// <summary>
    /// 触发障碍物的结果-宠物相关
    /// </summary>
    public Dictionary<int, int> hitBarrierOutput { get; set; }
    
    /// <summary>
    /// 碰撞后的奖励
    /// </summary>
    public string bumpRoleCallBack { get; set; }
    
    /// <summary>
    /// 获得宠物的泡泡
    /// </summary>
    public string propBubble { get; set; }

    /// <summary>
    /// 对应的商店ID
    /// </summary>
    public int searchShopID { get; set; }

}
