/*
 * Describes one shop entry: its ID and shop type, an immediate-use flag, an int-to-int map gained
 * on purchase, a single cost item with its amount, display asset IDs, a list of items to show and
 * a gift ID. The static constructor fixes the data path under Data/XML/DLXML.
 */
using System.Collections.Generic;

using UnityEngine;

public class DLShopData : ConfigDataT<DLShopData>
{
    //use this get fileName to downloadFile
    public static readonly string fileName;

    static DLShopData()
    {
        fileName = "Data/XML/DLXML/DLShopData";
    }
    public int id
    {
        get;
        set;
    }
    //商店类型（普通商店，活动商店）
    public int type
    {
        get;
        set;
    }
    //购买后是否立即使用
    public bool spill
    {
        get;
        set;
    }
    //购买获得的道具
    public Dictionary<int,int> getItem
    {
        get;
        set;
    }
    //消耗道具
   public int costItem
   {
        get;
        set;
   }
    //消耗量
   public int costValue
   {
       get;
       set;
   }
    //基地界面下框数据列表
    public string baseMapId
    {
        get;
        set;
    }
    //购买界面下框数据列表
    public string costHintId
    {
        get;
        set;
    }
    //可购买的商品图片
    public string artId
    {
        get;
        set;
    }
    //可显示的购买获得道具
    public List<int> showGetItem
    {
        get;
        set;
    }
    public int giftid
    {
        get;
        set;
    }
}
