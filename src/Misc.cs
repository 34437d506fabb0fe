using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers, and the text forms the save file keeps its collections in:
/// a dictionary as "k:v|k:v" (DictToString(d, '|', ':')), a list as "a*b*c" (ListToString(l, '*')),
/// and a pass's task list as "pass:k:v/k:v*k:v|pass:..." (DictListToString(d, '|', ':', '*', '/')).
/// Each To-string form has a parse counterpart that gives the same values back. Numbers are written
/// in invariant culture.
/// </summary>
public static class Misc
{
    public static float Abs(float value)
    {
        return Math.Abs(value);
    }

    public static int Abs(int value)
    {
        return Math.Abs(value);
    }

    /// <summary>
    /// Absolute distance of a monster from the role on one axis.
    /// </summary>
    public static float MonsDisAbs(float distance)
    {
        return Math.Abs(distance);
    }

    /// <summary>
    /// Size that a unit quad must be scaled to so that it fills the view of a perspective camera at
    /// the given distance, for a screen of the given size.
    /// </summary>
    public static Vector3 GetCameraPerspectiveSize(Camera camera, float unitSize, float distance, int screenWidth, int screenHeight)
    {
        float fov = (camera != null) ? camera.fieldOfView : 60f;
        float height = 2f * distance * (float)Math.Tan(fov * 0.5f * Math.PI / 180.0);
        float aspect = (screenHeight > 0) ? (float)screenWidth / screenHeight : 1f;
        float width = height * aspect;
        if (unitSize <= 0f)
        {
            unitSize = 1f;
        }
        return new Vector3(width / unitSize, height / unitSize, 1f);
    }

    /// <summary>
    /// "k:v|k:v" with itemSplit '|' and keyValueSplit ':' into a dictionary. Empty text gives an
    /// empty dictionary; a repeated key keeps the last value.
    /// </summary>
    public static Dictionary<K, V> StringToDict<K, V>(string text, char itemSplit, char keyValueSplit)
    {
        Dictionary<K, V> dict = new Dictionary<K, V>();
        if (string.IsNullOrEmpty(text))
        {
            return dict;
        }
        string[] items = text.Split(itemSplit);
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].Length == 0)
            {
                continue;
            }
            int split = items[i].IndexOf(keyValueSplit);
            if (split < 0)
            {
                continue;
            }
            K key = FromText<K>(items[i].Substring(0, split));
            V value = FromText<V>(items[i].Substring(split + 1));
            dict[key] = value;
        }
        return dict;
    }

    public static string DictToString<K, V>(Dictionary<K, V> dict, char itemSplit, char keyValueSplit)
    {
        if (dict == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<K, V> pair in dict)
        {
            if (sb.Length > 0)
            {
                sb.Append(itemSplit);
            }
            sb.Append(ToText(pair.Key)).Append(keyValueSplit).Append(ToText(pair.Value));
        }
        return sb.ToString();
    }

    /// <summary>
    /// "a*b*c" with split '*' into a list. Empty text gives an empty list.
    /// </summary>
    public static List<T> StringToList<T>(string text, char split)
    {
        List<T> list = new List<T>();
        if (string.IsNullOrEmpty(text))
        {
            return list;
        }
        string[] items = text.Split(split);
        for (int i = 0; i < items.Length; i++)
        {
            list.Add(FromText<T>(items[i]));
        }
        return list;
    }

    public static string ListToString<T>(List<T> list, char split)
    {
        if (list == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 0)
            {
                sb.Append(split);
            }
            sb.Append(ToText(list[i]));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes key ':' list, entries joined by '|'; the list's maps joined by '*'; each map's
    /// "k:v" entries joined by '/'. Example: {1: [{1:0}, {2:0}]} gives "1:1:0*2:0".
    /// </summary>
    public static string DictListToString(Dictionary<int, List<Dictionary<int, int>>> dict, char itemSplit, char keyValueSplit, char listSplit, char mapSplit)
    {
        if (dict == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<int, List<Dictionary<int, int>>> pair in dict)
        {
            if (sb.Length > 0)
            {
                sb.Append(itemSplit);
            }
            sb.Append(ToText(pair.Key)).Append(keyValueSplit);
            if (pair.Value == null)
            {
                continue;
            }
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(listSplit);
                }
                sb.Append(DictToString(pair.Value[i], mapSplit, keyValueSplit));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Reads back what DictListToString wrote with the same separators.
    /// </summary>
    public static Dictionary<int, List<Dictionary<int, int>>> StringToDictList(string text, char itemSplit, char keyValueSplit, char listSplit, char mapSplit)
    {
        Dictionary<int, List<Dictionary<int, int>>> dict = new Dictionary<int, List<Dictionary<int, int>>>();
        if (string.IsNullOrEmpty(text))
        {
            return dict;
        }
        string[] items = text.Split(itemSplit);
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].Length == 0)
            {
                continue;
            }
            int split = items[i].IndexOf(keyValueSplit);
            if (split < 0)
            {
                continue;
            }
            int key = FromText<int>(items[i].Substring(0, split));
            List<Dictionary<int, int>> list = new List<Dictionary<int, int>>();
            string rest = items[i].Substring(split + 1);
            if (rest.Length > 0)
            {
                string[] maps = rest.Split(listSplit);
                for (int j = 0; j < maps.Length; j++)
                {
                    list.Add(StringToDict<int, int>(maps[j], mapSplit, keyValueSplit));
                }
            }
            dict[key] = list;
        }
        return dict;
    }

    private static string ToText(object value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        if (value is bool)
        {
            return (bool)value ? "true" : "false";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static T FromText<T>(string text)
    {
        Type type = typeof(T);
        if (type == typeof(string))
        {
            return (T)(object)text;
        }
        text = text.Trim();
        if (type.IsEnum)
        {
            return (T)Enum.Parse(type, text, true);
        }
        if (type == typeof(bool))
        {
            return (T)(object)(text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase));
        }
        return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
