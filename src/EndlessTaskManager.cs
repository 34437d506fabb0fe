using System.Collections.Generic;

/// <summary>
/// Counts the endless run's task events and credits the current endless task
/// (LocalSetting.curEndlessTaskID, a MissionNoEndData row whose missionTypeId is the
/// EndlessTaskType value) in PlayerData.CurEndlessTaskCnt, up to its parameter.
/// </summary>
public class EndlessTaskManager
{
    private static EndlessTaskManager mInstance;

    public static EndlessTaskManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EndlessTaskManager();
            }
            return mInstance;
        }
    }

    private Dictionary<EnumDataDef.EndlessTaskType, int> mCounts = new Dictionary<EnumDataDef.EndlessTaskType, int>();

    /// <summary>
    /// Distance gives the role's position (the count keeps the largest); the other types give an
    /// amount to add.
    /// </summary>
    public void SendTaskMsg(EnumDataDef.EndlessTaskType type, int value)
    {
        int count;
        mCounts.TryGetValue(type, out count);
        if (type == EnumDataDef.EndlessTaskType.Distance)
        {
            if (value > count)
            {
                count = value;
            }
        }
        else
        {
            count += value;
        }
        mCounts[type] = count;

        MissionNoEndData task;
        if (!ConfigDataT<MissionNoEndData>.dataMap.TryGetValue(SystemConfig.Instance.curEndlessTaskID, out task)
            || task.missionTypeId != (int)type)
        {
            return;
        }
        PlayerData pd = DataCenter.Instance.PlayerData;
        int progress = type == EnumDataDef.EndlessTaskType.Distance
            ? (value > pd.CurEndlessTaskCnt ? value : pd.CurEndlessTaskCnt)
            : pd.CurEndlessTaskCnt + value;
        pd.CurEndlessTaskCnt = progress > task.parameter ? task.parameter : progress;
    }
}
