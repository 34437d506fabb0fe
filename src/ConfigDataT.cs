using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Base of the config table rows. dataMap holds T's rows keyed by id and loads the table on first
/// use; LoadConfig (re)loads it from the Resources path in T's static fileName field (read by
/// reflection, which runs T's static constructor first). The file is the XML of XMLUtil; a missing
/// file gives an empty map.
/// </summary>
public class ConfigDataT<T> where T : ConfigDataT<T>, new()
{
    private static Dictionary<int, T> mDataMap = null;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            if (mDataMap == null)
            {
                LoadConfig();
            }
            return mDataMap;
        }
    }

    /// <summary>
    /// Loads the table again into the same dictionary, so references to dataMap stay valid.
    /// </summary>
    public static void LoadConfig()
    {
        if (mDataMap == null)
        {
            mDataMap = new Dictionary<int, T>();
        }
        mDataMap.Clear();

        string fileName = GetFileName();
        if (string.IsNullOrEmpty(fileName))
        {
            Logger.Error(string.Format("ConfigDataT: {0} has no fileName", typeof(T).Name));
            return;
        }
        try
        {
            Dictionary<int, T> rows = XMLUtil.LoadXML<T>(fileName, false);
            foreach (KeyValuePair<int, T> pair in rows)
            {
                mDataMap[pair.Key] = pair.Value;
            }
        }
        catch (Exception e)
        {
            Logger.Error(string.Format("ConfigDataT: cannot read {0}: {1}", fileName, e.Message));
        }
    }

    private static string GetFileName()
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        FieldInfo field = typeof(T).GetField("fileName", flags);
        if (field != null)
        {
            return field.GetValue(null) as string;
        }
        PropertyInfo property = typeof(T).GetProperty("fileName", flags);
        if (property != null)
        {
            return property.GetValue(null, null) as string;
        }
        return null;
    }
}
