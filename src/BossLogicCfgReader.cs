using System.Collections.Generic;
using LitJson;

/// <summary>
/// Base of the boss logic readers: a JSON file {"dataList":[{id, duration, resetTime, startPos:
/// {"x":..,"y":..,"z":..}, logicList:[{logicType, logicId, probabilityStart, probabilityEnd}],
/// ...the fields of T}]} under Data/Json/BossLogic/.
/// </summary>
public abstract class BossLogicCfgReader<T> : CfgCollector where T : BossLogicDataBase
{
    private Dictionary<int, T> mDataMap = new Dictionary<int, T>();

    /// <summary>
    /// Resource path of the JSON file.
    /// </summary>
    protected abstract string ConfigPath { get; }

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        mDataMap.Clear();
        ResTextAsset asset = ObjectLoader.LoadTextAsset(ConfigPath);
        if (asset == null)
        {
            Logger.Error("BossLogic load Failed!!! path =" + ConfigPath);
            return;
        }
        DataList list = JsonMapper.ToObject<DataList>(asset.pText.text);
        asset.Destroy();
        if (list == null || list.dataList == null)
        {
            return;
        }
        foreach (T data in list.dataList)
        {
            mDataMap[data.id] = data;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        mDataMap.Clear();
    }

    /// <summary>
    /// Null for an unknown id.
    /// </summary>
    public T GetData(int id)
    {
        T data;
        mDataMap.TryGetValue(id, out data);
        return data;
    }

    public class DataList
    {
        public List<T> dataList;
    }
}
