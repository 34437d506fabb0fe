/*
 * Reads shop package rows from Data/ShopSystemData through a lazily created IData singleton. Price
 * comes back either parsed with the invariant culture or as the raw string. The PropContent and
 * Moneycontent columns are parsed into pairs of GoodsStruct id and count.
 */
using System.Collections.Generic;
using System.Globalization;
/// <summary>
/// One item id with its count, produced by the content parsers below.
/// </summary>
public class GoodsStruct:AbstractStruct
{
    public GoodsStruct()
    {
    }

    public int id { get; set; }
    public int num { get; set; }    
}
public class ShopSystemData : IData
{
    ShopSystemData()
    {
        InitData("Data/ShopSystemData");
    }
    static ShopSystemData instance;
    public static ShopSystemData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopSystemData();
            }
            return instance;
        }
    }
 
    public void RefreshData()
    {
        InitData("Data/ShopSystemData");
    }


    /// <summary>
    /// 商店礼包价格字段
    /// </summary>
    public float GetPrice(int Id)
    {
        // The invariant culture parses "6.5" as 6.5 on any locale; an empty cell throws.
        return float.Parse(GetProperty("Price", Id), CultureInfo.InvariantCulture);
    }

    public string GetPriceString(int Id)
    {
        return GetProperty("Price", Id);
    }
    /// <summary>
    /// 获取礼包道具字段
    /// </summary>
    public List<GoodsStruct> GetPropContent(int Id)
    {
        string content = GetProperty("PropContent", Id);
        List<GoodsStruct> list = new List<GoodsStruct>();
        // An empty cell or "0" means no items and yields null, not an empty list.
        if (string.IsNullOrEmpty(content) || content == "0")
            return null;

        // Entries split on '|', and id and count split on ':'; "1001:5|2002:1" gives (1001,5) and
        // (2002,1).
        string[] source = content.Split('|');
        for (int i = 0; i < source.Length; i++)
        {
            string[] goods = source[i].Split(':');
            GoodsStruct goodInfo = new GoodsStruct();
            goodInfo.id = int.Parse(goods[0]);
            goodInfo.num = int.Parse(goods[1]);
            list.Add(goodInfo);
        }
        return list;
    }
    public string GetPriceLanguage(int Id)
    {
        return GetProperty("Explain",Id);
    }
    /// <summary>
    /// Uses the same format and null rule as GetPropContent, read from the Moneycontent column.
    /// </summary>
    public List<GoodsStruct> GetMoneycontent(int Id)
    {
        string content = GetProperty("Moneycontent", Id);
        List<GoodsStruct> list = new List<GoodsStruct>();
        if (string.IsNullOrEmpty(content) || content == "0")
            return null;

        string[] source = content.Split('|');
        for (int i = 0; i < source.Length; i++)
        {
            string[] goods = source[i].Split(':');
            GoodsStruct goodInfo = new GoodsStruct();
            goodInfo.id = int.Parse(goods[0]);
            goodInfo.num = int.Parse(goods[1]);
            list.Add(goodInfo);
        }
        return list;
    }

}
