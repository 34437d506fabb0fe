using UnityEngine;

/// <summary>
/// 礼包数据
/// </summary>
public class PaymentData : ConfigDataT<PaymentData>
{
    /// <summary>
    /// Resource path of the data table these gift pack records are loaded from; keep it matching
    /// the asset location.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/PaymentData";

    /// <summary>
    /// Public alias of the path so callers can name the table without hardcoding it.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 礼包id
    /// </summary>
    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 礼包名字
    /// </summary>
    public string GiftName
    {
        get;
        set;
    }

    /// <summary>
    /// 礼包价格
    /// </summary>
    public int Price
    {
        get;
        set;
    }

    /// <summary>
    /// 货币订单信息
    /// </summary>
    public string OrderInfo
    {
        get;
        set;
    }

    /// <summary>
    /// 附赠
    /// </summary>
    public string OtherInfo
    {
        get;
        set;
    }
}
