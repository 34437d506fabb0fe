using System.Collections.Generic;

/// <summary>
/// Credits the TD tasks (TDMissionData rows) kept in PlayerData.TDTaskState / TDTaskCount. A
/// row's counter is picked by its id % 100: 1 three-star passes, 2 monsters killed, 3 passes
/// cleared, 4 role upgrades, 5 equipment upgrades, 6 fruit collected, 7 five-star tasks,
/// 8 login rewards. A task reaching its parameter becomes claimable.
/// </summary>
public class TDTaskLogic
{
    public const int HasExeCount = -1;
    public const int NoFinish = 0;
    public const int CanClaim = 1;
    public const int FinishClaim = 2;

    public TDTaskLogic()
    {
    }

    /// <summary>
    /// Adds the counts of info to the tasks in showTaskIds (every task when the list is empty)
    /// and saves.
    /// </summary>
    public void LogicSaveAction(TDTaskLagicSaveInfo info, List<int> showTaskIds)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (pd == null || info == null)
        {
            return;
        }
        bool changed = false;
        foreach (KeyValuePair<int, TDMissionData> row in ConfigDataT<TDMissionData>.dataMap)
        {
            int id = row.Key;
            if (showTaskIds != null && showTaskIds.Count > 0 && !showTaskIds.Contains(id))
            {
                continue;
            }
            int add = Amount(info, id % 100);
            if (add <= 0)
            {
                continue;
            }
            int state;
            pd.TDTaskState.TryGetValue(id, out state);
            if (state != NoFinish)
            {
                continue;
            }
            int count;
            pd.TDTaskCount.TryGetValue(id, out count);
            count += add;
            pd.TDTaskCount[id] = count;
            if (count >= row.Value.parameter)
            {
                pd.TDTaskState[id] = CanClaim;
                pd.CompletedTaskCount++;
            }
            changed = true;
        }
        if (changed)
        {
            pd.SaveConfigData();
        }
    }

    /// <summary>
    /// True when some TD task can be claimed.
    /// </summary>
    public static bool SomeOneIsCompleted()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (pd == null)
        {
            return false;
        }
        foreach (KeyValuePair<int, int> state in pd.TDTaskState)
        {
            if (state.Value == CanClaim)
            {
                return true;
            }
        }
        return false;
    }

    private static int Amount(TDTaskLagicSaveInfo info, int kind)
    {
        switch (kind)
        {
            case 1: return info.m_ThreeStarPassNum;
            case 2: return info.m_KillMonsterNum;
            case 3: return info.m_PassNum;
            case 4: return info.m_UpgradeRoleNum;
            case 5: return info.m_UpgradeEquipmentNum;
            case 6: return info.m_CollectFruitNum;
            case 7: return info.m_FiveStarTaskNum;
            case 8: return info.m_LoginReward;
        }
        return 0;
    }
}
