/*
 * Builds an id-to-unit map from the item table each time the collector loads, and drops both table
 * and map on clear. GetData then answers lookups from the map alone.
 */
using System.Collections.Generic;

/// <summary>
/// Reads ItemConfig.csv (columns Id, name, path); rows are keyed by their Id cell.
/// </summary>
public class ItemCfgReader : CfgCollector
{
    private ItemCfg cfg;

    private Dictionary<int, ItemCfgUnit> mCfgMap = new Dictionary<int, ItemCfgUnit>();

    public ItemCfgReader()
    {
    }

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new ItemCfg();
        // Emptied before refilling: without this, ids from an earlier load would trip the
        // ContainsKey check and keep their old paths.
        mCfgMap.Clear();

        foreach (int id in cfg.pIDList)
        {
            string path = cfg.GetPath(id);
            // Rows with no path are left out, and a repeated id keeps its first row. For example,
            // rows 5:"a" then 5:"b" give the map 5 → "a".
            if (string.IsNullOrEmpty(path) || mCfgMap.ContainsKey(id))
            {
                continue;
            }
            ItemCfgUnit item = new ItemCfgUnit();
            item.pId = id;
            item.pResPath = path;
            mCfgMap.Add(id, item);
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        mCfgMap.Clear();
    }

    /// <summary>
    /// Null for an unknown id.
    /// </summary>
    public ItemCfgUnit GetData(int id)
    {
        ItemCfgUnit unit;
        // On a miss, TryGetValue leaves unit at its default, null, which is what gets returned.
        mCfgMap.TryGetValue(id, out unit);
        return unit;
    }

    protected class ItemCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/ItemConfig.csv";

        public ItemCfg()
        {
            InitData(PATH);
        }

        private class Cfg
        {
            public const string PATH = "path";
        }

        public string GetPath(int id)
        {
            return GetProperty(Cfg.PATH, id);
        }
    }
}
