using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Fills the global tuning singletons from the (id, type, value) tables: each row's type names
/// the property to set, and value is converted to that property's type (int, float, string,
/// bool, List&lt;int&gt; as "a|b|c", Dictionary&lt;int,int&gt; as "k:v|k:v"; numbers in invariant
/// culture). Rows naming no property are skipped. Also plays the old skin's role voices.
/// </summary>
public class GameCommand
{
    private const string BUY_INFO_VOICE = "buyinfo_{0}";

    private static string mBuyInfoVoice;

    public static void GetGameGlobalData()
    {
        GameGlobalData target = SingletonNoMono<GameGlobalData>.Instance;
        foreach (KeyValuePair<int, GlobalData> row in ConfigDataT<GlobalData>.dataMap)
        {
            SetValue(target, row.Value.type, row.Value.value);
        }
    }

    public static void GetDLGameGlobalData()
    {
        DLGameGlobalData target = SingletonNoMono<DLGameGlobalData>.Instance;
        foreach (KeyValuePair<int, DLGlobalData> row in ConfigDataT<DLGlobalData>.dataMap)
        {
            SetValue(target, row.Value.type, row.Value.value);
        }
    }

    public static void GetTDGameGlobalData()
    {
        TDGameGlobalData target = SingletonNoMono<TDGameGlobalData>.Instance;
        foreach (KeyValuePair<int, TDGlobalData> row in ConfigDataT<TDGlobalData>.dataMap)
        {
            SetValue(target, row.Value.type, row.Value.value);
        }
    }

    /// <summary>
    /// Plays the voice line of a role on the buy screen (clip "buyinfo_&lt;roleId&gt;").
    /// </summary>
    public static void PlayBuyInfoVoice(int roleId)
    {
        StopBuyInforVoice();
        mBuyInfoVoice = string.Format(BUY_INFO_VOICE, roleId);
        AudioManager.Instance.PlayAudio(mBuyInfoVoice, UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
    }

    /// <summary>
    /// Stops the voice line started by PlayBuyInfoVoice if it still plays (AudioManager stops
    /// sounds only all at once; the background track keeps playing).
    /// </summary>
    public static void StopBuyInforVoice()
    {
        if (mBuyInfoVoice != null && AudioManager.Instance.IsAudioPlaying(mBuyInfoVoice))
        {
            AudioManager.Instance.StopAllMusic();
        }
        mBuyInfoVoice = null;
    }

    private static void SetValue(object target, string name, string text)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        PropertyInfo property = target.GetType().GetProperty(name.Trim(), BindingFlags.Public | BindingFlags.Instance);
        if (property == null || !property.CanWrite)
        {
            return;
        }
        try
        {
            property.SetValue(target, Convert(property.PropertyType, text), null);
        }
        catch (Exception e)
        {
            Logger.Error("Global data " + name + " = " + text + ": " + e.Message);
        }
    }

    private static object Convert(Type type, string text)
    {
        text = text == null ? string.Empty : text.Trim();
        if (type == typeof(string))
        {
            return text;
        }
        if (type == typeof(int))
        {
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float))
        {
            return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        if (type == typeof(bool))
        {
            return text == "1" || text.ToLowerInvariant() == "true";
        }
        if (type == typeof(List<int>))
        {
            List<int> list = new List<int>();
            foreach (string part in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(int.Parse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture));
            }
            return list;
        }
        if (type == typeof(Dictionary<int, int>))
        {
            Dictionary<int, int> dict = new Dictionary<int, int>();
            foreach (string part in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = part.Split(':');
                dict[int.Parse(kv[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture)] = int.Parse(kv[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return dict;
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
