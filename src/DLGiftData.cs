/*
 * Describes one gift record as plain settable properties: string IDs for display, a search ID, a
 * type and an int-to-int map named getItem. The static constructor fixes the data path under
 * Data/XML/DLXML.
 */
using System.Collections.Generic;

using UnityEngine;

public class DLGiftData : ConfigDataT<DLGiftData>
{
    //use this get fileName to downloadFile
    public static readonly string fileName;

    /// <summary>
    /// Runs once before the type is first used, so fileName is set before any caller can read it.
    /// </summary>
    static DLGiftData()
    {
        fileName = "Data/XML/DLXML/DLGiftData";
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
    public string artId
    {
        get;
        set;
    }
    public string propId
    {
        get;
        set;
    }
    public string giftTitleId
    {
        get;
        set;
    }
    public int searchID
    {
        get;
        set;
    }
    public Dictionary<int, int> getItem
    {
        get;
        set;
    }
    public int type
    {
        get;
        set;
    }
    public string buyTitleId
    {
        get;
        set;
    }
}
