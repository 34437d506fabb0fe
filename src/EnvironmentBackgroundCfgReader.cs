/*
 * Loads the environment background CSV and keeps one unit per row name, holding the fog flag, the
 * fog colour and the sky material path. InternalLoadCfg builds an IData table, finds the row names
 * from the path column's keys, and reads each column for each name into mCfgMap. GetData looks a
 * trimmed name up in that map, and InternalClearCfg drops both the table and the map.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads EnvironmentBackgroundConfig.csv (columns Id, useFog, fogColor, path). The Id is a name
/// (the LevelConfig Type and EndlessModeData skyBox values); fogColor is "r*g*b*a" in 0-1;
/// useFog is 1 or 0.
/// </summary>
public class EnvironmentBackgroundCfgReader : CfgCollector
{
    private EnvironmentBackgroundCfg cfg;

    /// <summary>
    /// Filled only by InternalLoadCfg and emptied on clear, so GetData returns null until a load
    /// has run.
    /// </summary>
    private Dictionary<string, EnvironmentBackgroundCfgUnit> mCfgMap = new Dictionary<string, EnvironmentBackgroundCfgUnit>();

    public EnvironmentBackgroundCfgReader()
    {
    }

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new EnvironmentBackgroundCfg();
        // Cleared first, so rows removed from the file do not survive a reload.
        mCfgMap.Clear();

        foreach (string name in cfg.GetNames())
        {
            EnvironmentBackgroundCfgUnit item = new EnvironmentBackgroundCfgUnit();
            item.pName = name;
            item.pUseFog = cfg.GetUseFog(name);
            item.pfogColor = cfg.GetFogColor(name);
            item.pResPath = cfg.GetPath(name);
            // Indexer assignment, so a repeated name keeps its last row instead of throwing.
            mCfgMap[name] = item;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        mCfgMap.Clear();
    }

    /// <summary>
    /// Null for an unknown name.
    /// </summary>
    public EnvironmentBackgroundCfgUnit GetData(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        EnvironmentBackgroundCfgUnit unit;
        // Only the lookup name is trimmed; stored names are used as the table gives them.
        mCfgMap.TryGetValue(name.Trim(), out unit);
        return unit;
    }

    protected class EnvironmentBackgroundCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/EnvironmentBackgroundConfig.csv";

        public EnvironmentBackgroundCfg()
        {
            InitData(PATH);
        }

        private class Cfg
        {
            public const string USE_FOG = "useFog";
            public const string FOG_COLOR = "fogColor";
            public const string PATH = "path";
        }

        /// <summary>
        /// The row names, found through the path column.
        /// </summary>
        public List<string> GetNames()
        {
            List<string> names = new List<string>();
            // DataTable keys take the form column_row, so a key "path_X" yields the row name "X".
            // Keys of other columns are skipped, so each row is counted once.
            string prefix = Cfg.PATH + "_";
            foreach (DictionaryEntry entry in DataTable)
            {
                string key = (string)entry.Key;
                if (key.StartsWith(prefix) && key.Length > prefix.Length)
                {
                    string name = key.Substring(prefix.Length);
                    // A row named Id is not treated as an environment.
                    if (name != "Id")
                    {
                        names.Add(name);
                    }
                }
            }
            return names;
        }

        public bool GetUseFog(string name)
        {
            string text = GetProperty(Cfg.USE_FOG, name).Trim();
            // Any value other than "1" or "true" (in any case) turns fog off.
            return text == "1" || text.ToLowerInvariant() == "true";
        }

        public Color GetFogColor(string name)
        {
            string[] parts = GetProperty(Cfg.FOG_COLOR, name).Split('*');
            // Defaults to opaque black. Missing or unparsable parts keep their default, so
            // "0.5*0.5" gives (0.5, 0.5, 0, 1), and parts after the fourth are ignored.
            float[] c = new float[] { 0f, 0f, 0f, 1f };
            for (int i = 0; i < parts.Length && i < 4; i++)
            {
                float value;
                // The invariant culture makes "0.5" parse the same on every device locale.
                if (float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    c[i] = value;
                }
            }
            return new Color(c[0], c[1], c[2], c[3]);
        }

        public string GetPath(string name)
        {
            return GetProperty(Cfg.PATH, name);
        }
    }
}
