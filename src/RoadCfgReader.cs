/*
 * Loads the road CSV into a list of RoadCfgUnit objects and looks them up by id. InternalLoadCfg
 * builds a nested RoadCfg, whose constructor reads the CSV through InitData. It then walks rows 1
 * to GetDataRow(), copying id, changeSkin, name and path into a new unit for each row. GetData
 * scans that list in order and returns the first unit whose id matches, or null if none does.
 */
using System.Collections.Generic;

/// <summary>
/// 加载配置数据RoadConfig.csv，并以列表方式管理；
/// </summary>
public class RoadCfgReader : CfgCollector
{
    /// <summary>
    /// 配置表;
    /// </summary>
    private RoadCfg cfg;

    /// <summary>
    /// RoadCfgReader数据集合;
    /// </summary>
    private List<RoadCfgUnit> mCfgList;

    /// <summary>
    /// 构造函数;
    /// </summary>
    public RoadCfgReader()
    {
    }

    /// <summary>
    /// 初始化读取配置表;
    /// </summary>
    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new RoadCfg();
        mCfgList = new List<RoadCfgUnit>();

        for (int i = 0; i < cfg.GetDataRow(); ++i)
        {
            RoadCfgUnit item = new RoadCfgUnit();

            // Rows are addressed from 1, so list index i holds row i + 1; with three data rows the
            // ids are 1, 2 and 3.
            int nId = i + 1;
            item.pId = cfg.GetId(nId);
            item.pChangeSkin = cfg.GetChangeSkin(nId);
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
        // Needs a prior InternalLoadCfg, since mCfgList is only created there; the list is emptied
        // rather than dropped.
        mCfgList.Clear();
    }

    /// <summary>
    /// 根据ID获取相应的数据;
    /// </summary>
    /// <param name="id">标识</param>
    /// <returns></returns>
    public RoadCfgUnit GetData(int id)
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
        private const string PATH = "Data/Config/Level/ObjectConfig/RoadConfig.csv";

        public RoadCfg()
        {
            InitData(PATH);
        }

        private class Cfg
        {
            public const string ID = "Id";
            public const string CHANGE_SKIN = "changeSkin";
            public const string NAME = "name";
            public const string PATH = "path";
        }

        /// <summary>
        /// The id is the row number itself; the Id column is never read.
        /// </summary>
        public int GetId(int id)
        {
            return id;
        }
        public string GetChangeSkin(int id)
        {
            return GetProperty(Cfg.CHANGE_SKIN, id);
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
