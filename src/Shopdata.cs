/*
 * One shop package row from Data/XML/Shopdata, read through ConfigDataT. It holds the package type
 * and display flags, the items shown as a map of integer pairs, the cost item and value, art,
 * title and map ids, and payment channel settings.
 */
using System.Collections.Generic;

public class Shopdata : ConfigDataT<Shopdata>
{
    const string CONFIG_PATH = "Data/XML/Shopdata";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public int type { get; set; }
    public bool spill { get; set; }
    public bool hide { get; set; }
    public bool HangHarm { get; set; }
    //显示物品的
    public Dictionary<int, int> getItem { get; set; }
    //玩家付出的
    public int costItem { get; set; }
    /// <summary>
    /// A float, so fractional amounts can be stored.
    /// </summary>
    public float costValue { get; set; }
    //美术资源
    public int artId { get; set; }
    //礼包标题
    public int giftTitleId { get; set; }
    //活动配表地图id
    public int baseMapId { get; set; }
    //满足条件的话，礼包上面会有提示，比如充任意金额
    public int costHintId { get; set; }
    //1开启弹框直充礼包　2开启支付宝微信礼包
    public int channelID { get; set; }
    //channelInfo对应的1.支付宝/2.微信/3.银联信息
    public int channelInfo { get; set; }
    //searchID对应的ID
    public int searchID { get; set; }
    //限时活动只显示优先规定的ICON
    public int iconFirstID { get; set; }
    public int adInfo { get; set; }

}
