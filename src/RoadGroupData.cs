/*
 * Builds, for each id in a CSV road-group table, a list of placed items parsed from its Content
 * cell, and serves it through a lazily created singleton. The IData base loads the file;
 * OnInitData then walks IDList, splits each Content string and caches the result in mDictContent,
 * which GetContentList reads. Content holds items separated by '|', and each item has
 * '^'-separated fields: a numeric prefab name, a position x*y*z and a rotation x*y*z*w.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// 路面组合
public class RoadGroupData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/RoadGroupConfig/RoadGroupConfig.csv";

    /// <summary>
    /// Private, so the only instance comes from Instance, and the table loads on first access.
    /// </summary>
    private RoadGroupData()
    {
        InitData(CONFIG_PATH);
    }

    private static RoadGroupData instance;

    public static RoadGroupData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoadGroupData();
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

    /// <summary>
    /// Maps an id to its parsed item list; only ids with non-empty Content get an entry.
    /// </summary>
    Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();
    /// <summary>
    /// Runs on every InitData, including RefreshData; mDictContent is cleared first, so each id
    /// holds the list built from the current content.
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
            // Empty content is logged and skipped, so GetContentList returns null for that id.
            if (string.IsNullOrEmpty(curContent))
            {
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
                    // The prefab name doubles as the numeric id, so a non-integer name makes
                    // int.Parse throw.
                    itemContent.id = int.Parse(itemContent.prefabName);
                    string[] posInfo = itemInfo[1].Split('*');
                    itemContent.pos = new Vector3(float.Parse(posInfo[0], CultureInfo.InvariantCulture), float.Parse(posInfo[1], CultureInfo.InvariantCulture), float.Parse(posInfo[2], CultureInfo.InvariantCulture));
                    string[] rotateInfo = itemInfo[2].Split('*');
                    // The four values are raw quaternion components, not Euler angles.
                    itemContent.rotate = new Quaternion(float.Parse(rotateInfo[0], CultureInfo.InvariantCulture), float.Parse(rotateInfo[1], CultureInfo.InvariantCulture), float.Parse(rotateInfo[2], CultureInfo.InvariantCulture), float.Parse(rotateInfo[3], CultureInfo.InvariantCulture));
                    contentList.Add(itemContent);
                    // The list is stored on the first item, and later items go into the same list
                    // object; for example "7^0*0*5^0*0*0*1|8^1*0*5^0*0*0*1" stores two items under
                    // the id.
                    if (!mDictContent.ContainsKey(curId))
                    {
                        mDictContent.Add(curId, contentList);
                    }
                }
            }

        }

    }

    public List<ItemContentStru> GetContentList(int Id)
    {
        if (mDictContent.ContainsKey(Id))
        {
            return mDictContent[Id];
        }
        return null;
    }
}
