using System.Collections.Generic;

/// <summary>
/// The old skin's tasks (DayMissionData, GrowMissionData, RecordMissionData rows) kept in
/// PlayerData.TaskState / TaskCount. A row's counter is picked by its id % 100: 1 monsters
/// killed, 2 single jumps, 3 multi jumps, 4 magnets, 5 huge, 6 flights, 7 obstacles broken,
/// 8 coins, 9 gold stars, 10 silver stars, 11 copper stars, 12 runs finished, 13 role upgrades,
/// 14 pass stars. The state is a BtnState: BtnCanGet once done, BtnHadGet once claimed.
/// </summary>
public class TaskLogic
{
    public TaskLogic()
    {
    }

    /// <summary>
    /// Credits a finished run.
    /// </summary>
    public void LogicSaveAction(TaskLagicSaveInfo info)
    {
        if (info == null)
        {
            return;
        }
        Credit(1, info.KillMasterNum);
        Credit(2, info.SingleJumprNum);
        Credit(3, info.MultJumprNum);
        Credit(4, info.MagnetUseNum);
        Credit(5, info.HugeUseNum);
        Credit(6, info.FlyUseNum);
        Credit(7, info.KillObstacle);
        Credit(8, info.BoundCount);
        Credit(9, info.GoldStarNum);
        Credit(10, info.SilverStarNum);
        Credit(11, info.CopperStarNum);
        Credit(12, 1);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    public void RoleUpdateCount()
    {
        Credit(13, 1);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    public void ScoreCount(int star)
    {
        Credit(14, star);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    /// <summary>
    /// The "go to" button of a task: opens the old skin's level select.
    /// </summary>
    public void TaskLogicIndexGoTo(int index)
    {
        DLRushModPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
        if (panel != null)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// Claims a finished task: its reward is granted and it becomes BtnHadGet.
    /// </summary>
    public void TaskLogicCanGetProp(int index)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        int state;
        if (!pd.TaskState.TryGetValue(index, out state) || state != (int)BtnState.BtnCanGet)
        {
            return;
        }
        pd.TaskState[index] = (int)BtnState.BtnHadGet;
        Dictionary<int, int> reward = Reward(index);
        if (reward != null)
        {
            foreach (KeyValuePair<int, int> item in reward)
            {
                pd.AllAdd(item.Key, item.Value);
            }
        }
        pd.SaveConfigData();
    }

    private void Credit(int kind, int add)
    {
        if (add <= 0)
        {
            return;
        }
        PlayerData pd = DataCenter.Instance.PlayerData;
        List<int> ids = new List<int>(pd.TaskState.Keys);
        foreach (int id in ids)
        {
            if (id % 100 != kind || pd.TaskState[id] == (int)BtnState.BtnCanGet || pd.TaskState[id] == (int)BtnState.BtnHadGet)
            {
                continue;
            }
            int count;
            pd.TaskCount.TryGetValue(id, out count);
            count += add;
            pd.TaskCount[id] = count;
            if (count >= Parameter(id))
            {
                pd.TaskState[id] = (int)BtnState.BtnCanGet;
            }
        }
    }

    private static int Parameter(int id)
    {
        if (ConfigDataT<DayMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<DayMissionData>.dataMap[id].parameter;
        }
        if (ConfigDataT<GrowMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<GrowMissionData>.dataMap[id].parameter;
        }
        if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<RecordMissionData>.dataMap[id].parameter;
        }
        return int.MaxValue;
    }

    private static Dictionary<int, int> Reward(int id)
    {
        if (ConfigDataT<DayMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<DayMissionData>.dataMap[id].reward;
        }
        if (ConfigDataT<GrowMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<GrowMissionData>.dataMap[id].reward;
        }
        if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(id))
        {
            return ConfigDataT<RecordMissionData>.dataMap[id].reward;
        }
        return null;
    }
}
