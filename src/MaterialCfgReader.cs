/*
 * Turns the material table into an id-to-unit map when the collector loads and empties it on
 * clear. Callers only ever read units through GetData, never the table itself.
 */
using System.Collections.Generic;

/// <summary>
/// Reads MaterialConfig.csv (columns Id, name, path); rows are keyed by their Id cell.
/// </summary>
public class MaterialCfgReader : CfgCollector
{
    private MaterialCfg cfg;

    private Dictionary<int, MaterialCfgUnit> mCfgMap = new Dictionary<int, MaterialCfgUnit>();

    public MaterialCfgReader()
    {
    }

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new MaterialCfg();
        // Clearing first keeps a reload from mixing with the previous load, whose keys would
        // otherwise block every new row for the same id.
        mCfgMap.Clear();

        foreach (int id in cfg.pIDList)
        {
            string path = cfg.GetPath(id);
            // An empty or missing path drops the row entirely, and for duplicate ids the earliest
            // row wins. So rows 7:"x", 7:"" and 7:"y" leave 7 → "x".
            if (string.IsNullOrEmpty(path) || mCfgMap.ContainsKey(id))
            {
                continue;
            }
            MaterialCfgUnit item = new MaterialCfgUnit();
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
    public MaterialCfgUnit GetData(int id)
    {
        MaterialCfgUnit unit;
        // A miss sets unit to null through TryGetValue, so no exception is thrown.
        mCfgMap.TryGetValue(id, out unit);
        return unit;
    }

    protected class MaterialCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/MaterialConfig.csv";

        public MaterialCfg()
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
