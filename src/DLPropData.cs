/*
 * Describes one prop record as settable properties: score, base usage time, type, name, tips and
 * integer gift and shop IDs. The static constructor fixes the data path under Data/XML/DLXML.
 */
using UnityEngine;

public class DLPropData : ConfigDataT<DLPropData>
{
    //use this get fileName to downloadFile
    public static readonly string fileName;

    static DLPropData()
    {
        fileName = "Data/XML/DLXML/DLPropData";
    }

    //道具分数
    public int getScore
    {
        get;
        set;
    }
    //道具使用时间
    public int basisTime
    {
        get;
        set;
    }

    public string type
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }

    public int giftid
    {
        get;
        set;
    }
    public int shopid
    {
        get;
        set;
    }
    public string tips
    {
        get;
        set;
    }
}
