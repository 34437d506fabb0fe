/*
 * Parses a level item-group table into ready lists of placed items, keyed by row id and served
 * through a lazily created singleton. The OnInitData override walks IDList, splits each row's
 * Content on '|' into items, and splits each item on '^' into an id, a position, a rotation, an
 * optional scale and optional extra text. GetContentList reads the cached lists, and RefreshData
 * clears them before loading again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ItemGroupData : IData
{
	private const string CONFIG_PATH = "Data/Config/Level/ItemGroupConfig/ItemGroupConfig.csv";
	private static ItemGroupData instance;
	private Dictionary<int ,List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();

	private ItemGroupData()
	{
		InitData(CONFIG_PATH);
	}

	public static ItemGroupData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ItemGroupData();
			}
			return instance;
		}
	}

	public void RefreshData()
	{
		mDictContent.Clear();
		InitData(CONFIG_PATH);
	}

	public string GetContent(int Id)
	{
		return GetProperty("Content", Id);
	}

	protected override void OnInitData()
	{
		base.OnInitData();
		for (int i = 0;i < IDList.Count;++ i)
		{
			int key = IDList[i];
			string content = GetContent(key);
			// A row with no content is logged and skipped, so GetContentList returns null for its
			// id.
			if (string.IsNullOrEmpty(content))
			{
				Logger.Error("string null ID-" + key);
				continue;
			}

			List<ItemContentStru> items = new List<ItemContentStru>();
			string[] itemsDefine = content.Split('|');
			for (int j = 0; j < itemsDefine.Length; ++j)
			{
			    // 结构体:TypeID、坐标、旋转
			    string[] fields = itemsDefine[j].Split('^');
			    ItemContentStru itemData = new ItemContentStru();
			    itemData.prefabName = fields[0];
			    // The first field serves as both the prefab name and the numeric id, and int.Parse
			    // throws on a non-integer value.
			    itemData.id = int.Parse(itemData.prefabName);
			    string[] posItem = fields[1].Split('*');
			    // Invariant culture keeps '.' as the decimal separator whatever the device locale
			    // is.
			    itemData.pos = new Vector3(float.Parse(posItem[0], CultureInfo.InvariantCulture), float.Parse(posItem[1], CultureInfo.InvariantCulture), float.Parse(posItem[2], CultureInfo.InvariantCulture));
			    string[] rotItem = fields[2].Split('*');
			    // The four values go straight into x, y, z and w of a Quaternion; they are not
			    // Euler angles.
			    itemData.rotate = new Quaternion(float.Parse(rotItem[0], CultureInfo.InvariantCulture), float.Parse(rotItem[1], CultureInfo.InvariantCulture), float.Parse(rotItem[2], CultureInfo.InvariantCulture), float.Parse(rotItem[3], CultureInfo.InvariantCulture));
			    // For example, "12^0*1*2^0*0*0*1" has three fields, so scale becomes (1,1,1) and
			    // otherInfo stays empty.
			    if (fields.Length >= 4)
			    {
			        string[] scaleItem = fields[3].Split('*');
			        itemData.scale = new Vector3(float.Parse(scaleItem[0], CultureInfo.InvariantCulture), float.Parse(scaleItem[1], CultureInfo.InvariantCulture), float.Parse(scaleItem[2], CultureInfo.InvariantCulture));
			    }
			    else
			    {
			        itemData.scale = new Vector3(1,1,1);
			    }
			    if (fields.Length >= 5)
			    {
			        itemData.otherInfo = fields[4];
			    }
			    else
			    {
			        itemData.otherInfo = string.Empty;
			    }
			    items.Add(itemData);
			}
			// A duplicate key keeps its first list. RefreshData clears mDictContent first, so
			// reloaded ids take their new lists.
			if (!mDictContent.ContainsKey(key))
			{
				mDictContent.Add(key, items);
			}
		}
	}

	// 根据ID获取内容列表
	public List<ItemContentStru> GetContentList(int Id)
	{
		if (mDictContent.ContainsKey(Id))
		{
			return mDictContent[Id];
		}
		return null;
	}
}
