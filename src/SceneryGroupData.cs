/*
 * Parses a CSV scenery-group table into per-id lists of placed items, served by a lazily created
 * singleton. After the IData base loads the file, OnInitData reads the Content cell of every id in
 * IDList. It splits that cell into items on '|' and into fields on '^', then caches each list in
 * mDictContent for GetContentList. The fields are a numeric prefab name, a position x*y*z, a
 * rotation as quaternion x*y*z*w and an optional scale x*y*z.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SceneryGroupData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/SceneryGroupConfig/SceneryGroupConfig.csv";

    private SceneryGroupData()
    {
        InitData(CONFIG_PATH);
    }

    private static SceneryGroupData instance;

    public static SceneryGroupData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneryGroupData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData(CONFIG_PATH);
    }


    public string GetContent(int Id)
    {
        return GetProperty("Content", Id);
    }

    Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();
    /// <summary>
    /// mDictContent is cleared and rebuilt, so after a refresh every id gets its new layout.
    /// </summary>
    protected override void OnInitData()
    {
        base.OnInitData();
        mDictContent.Clear();

        int curId = 0;
        for (int i = 0; i < IDList.Count; ++i)
        {
            curId = IDList[i];
            string curContent = GetContent(curId);
            if (string.IsNullOrEmpty(curContent))
            {
                // An empty Content leaves the id without an entry, so GetContentList gives null
                // for it.
                Logger.Error("string null ID-" + curId);
            }
            else
            {
                List<ItemContentStru> contentList = new List<ItemContentStru>();
                string[] itemContents = curContent.Split('|');
                for (int j = 0; j < itemContents.Length; ++j)
                {
                    string[] itemInfo = itemContents[j].Split('^');
                    ItemContentStru itemContent = new ItemContentStru();
                    itemContent.prefabName = itemInfo[0];
                    // A non-integer prefab name makes int.Parse throw during loading.
                    itemContent.id = int.Parse(itemContent.prefabName);
                    string[] posInfo = itemInfo[1].Split('*');
                    // InvariantCulture keeps '.' as the decimal point whatever the device locale.
                    itemContent.pos = new Vector3(float.Parse(posInfo[0], CultureInfo.InvariantCulture), float.Parse(posInfo[1], CultureInfo.InvariantCulture), float.Parse(posInfo[2], CultureInfo.InvariantCulture));
                    string[] rotateInfo = itemInfo[2].Split('*');
                    itemContent.rotate = new Quaternion(float.Parse(rotateInfo[0], CultureInfo.InvariantCulture), float.Parse(rotateInfo[1], CultureInfo.InvariantCulture), float.Parse(rotateInfo[2], CultureInfo.InvariantCulture), float.Parse(rotateInfo[3], CultureInfo.InvariantCulture));
                    // Scale is the optional fourth field: "5^0*0*0^0*0*0*1^2*2*2" doubles the
                    // size, while an item with only three fields falls back to (1,1,1).
                    if (itemInfo.Length >= 4)
                    {
                        string[] scaleInfo = itemInfo[3].Split('*');
                        itemContent.scale = new Vector3(float.Parse(scaleInfo[0], CultureInfo.InvariantCulture), float.Parse(scaleInfo[1], CultureInfo.InvariantCulture), float.Parse(scaleInfo[2], CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        itemContent.scale = new Vector3(1, 1, 1);
                    }
                    contentList.Add(itemContent);
                    // Only the first item stores the list; later items are appended to that same
                    // object.
                    if (!mDictContent.ContainsKey(curId))
                    {
                        mDictContent.Add(curId, contentList);
                    }
                }
            }

        }

    }

    /// <summary>
    /// Returns the cached list itself, so changes made by a caller persist until the next rebuild.
    /// </summary>
    public List<ItemContentStru> GetContentList(int Id)
    {
        if (mDictContent.ContainsKey(Id))
        {
            return mDictContent[Id];
        }
        return null;
    }
}
