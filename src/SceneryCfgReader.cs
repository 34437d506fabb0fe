/*
 * Loads the scenery CSV into a list of SceneryCfgUnit objects, each holding an id, a name and a
 * resource path, and looks them up by id. InternalLoadCfg creates the nested RoadCfg, which reads
 * SceneryConfig.csv in its constructor, then copies rows 1 to GetDataRow() into units.
 * InternalClearCfg drops the table and empties the list. GetData scans the list in order.
 */
using System.Collections.Generic;

/// <summary>
/// 场景配置数据单元；
/// </summary>
public class SceneryCfgUnit
{
    protected int id;
    protected string name;
    protected string resPath;
	
	public int pId
	{
		get { return id; }
		set { id = value; }
	}
	
	public string pName
	{
		get { return name; }
		set { name = value; }
	}
	
    public string pResPath
	{
		get { return resPath; }
		set { resPath = value; }
	}
}


public class SceneryCfgReader : CfgCollector
{
    /// <summary>
    /// 配置表;
    /// </summary>
    private RoadCfg cfg;

    /// <summary>
    /// SceneryCfgReader数据集合;
    /// </summary>
    private List<SceneryCfgUnit> mCfgList;

    /// <summary>
    /// 构造函数;
    /// </summary>
    public SceneryCfgReader()
    {
    }

    /// <summary>
    /// 初始化读取配置表;
    /// </summary>
    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new RoadCfg();
        mCfgList = new List<SceneryCfgUnit>();

        for (int i = 0; i < cfg.GetDataRow(); ++i)
        {
            SceneryCfgUnit item = new SceneryCfgUnit();

            // CSV rows start at 1, so list index i holds row i + 1; the first unit gets id 1.
            int nId = i + 1;
            item.pId = cfg.GetId(nId);
            item.pName = cfg.GetName(nId);
            item.pResPath = cfg.GetPath(nId);
            mCfgList.Add(item);
        }
    }

    /// <summary>
    /// Clear this.Cfg;
    /// </summary>
    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        // Needs a prior InternalLoadCfg, where mCfgList is created; after clearing, GetData finds
        // nothing and returns null.
        mCfgList.Clear();
    }

    /// <summary>
    /// 根据ID获取相应的数据;
    /// </summary>
    /// <param name="id">标识</param>
    /// <returns></returns>
    public SceneryCfgUnit GetData(int id)
    {
        for (int i = 0; i < mCfgList.Count; i++)
		{
            if (mCfgList[i].pId == id)
                return mCfgList[i];
		}
		
		return null;
    }

    /**
    * 配置表，类目由开发人员整理;
    * 继承自IData;
    **/

    protected class RoadCfg : IData
    {
        /// <summary>
        /// This nested RoadCfg is private to SceneryCfgReader, so it is separate from the one in
        /// RoadCfgReader and reads the scenery CSV.
        /// </summary>
        private const string PATH = "Data/Config/Level/ObjectConfig/SceneryConfig.csv";

        public RoadCfg()
        {
            InitData(PATH);
        }

        private class Cfg
        {
            public const string ID = "Id";
            public const string NAME = "name";
            public const string PATH = "path";
        }

        public int GetId(int id)
        {
            return id;
        }
        public string GetName(int id)
        {
            return GetProperty(Cfg.NAME, id);
        }
        public string GetPath(int id)
        {
            return GetProperty(Cfg.PATH, id);
        }
    }
}
