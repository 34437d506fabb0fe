/*
 * Keeps the player's per-role progress in five int-to-int dictionaries (role state flags, role
 * level, title level, chosen weapon, equipment level) plus the current role id. The constructor
 * loads them from SystemConfig strings, and SaveConfigData writes them back. In each RoleStateDic
 * value, bit 0 marks the role unlocked and bit n (n ≥ 1) marks skill slot n unlocked, so the lock,
 * unlock and skill methods all edit one integer. Level-raising methods clamp to caps from the
 * TDRoleData and TDEquipmentData tables, and role and equipment upgrades are handed to
 * TDTaskLogic. Changes stay in memory until SaveConfigData runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RoleDataHandle {
    private int roleID;

    /// <summary>
    /// Loading in the constructor fills every dictionary before any other member reads it; the
    /// lookups below assume non-null dictionaries.
    /// </summary>
    public RoleDataHandle() {
        LoadConfigData();
    }

    public Dictionary<int, int> RoleStateDic { get; set; }
    public Dictionary<int, int> RoleWeaponStateDic { get; set; }
    public Dictionary<int, int> RoleLevelDic { get; set; }

    public Dictionary<int, int> RoleTitlelDic { get; set; }

    public int curRoleID { get { return roleID; } set { roleID = value; } }
    public Dictionary<int, int> RoleEquipmentLevelDic { get; set; }

    /// <summary>
    /// Writing 0 clears the unlock bit and every skill bit together; ids absent from RoleStateDic
    /// are ignored rather than added.
    /// </summary>
    public void LockRole(int roleID) {
        if (RoleStateDic.ContainsKey(roleID)) {
            RoleStateDic[roleID] = 0;
        }
    }

    /// <summary>
    /// State 2 has only bit 1 (skill slot 1) set and bit 0 clear, so the role ends up locked at
    /// level 1 with just its first skill slot. Ids missing from either dictionary are left
    /// untouched.
    /// </summary>
    public void ReInitRole(int roleID) {
        if (!RoleStateDic.ContainsKey(roleID) || !RoleLevelDic.ContainsKey(roleID)) {
            return;
        }
        RoleStateDic[roleID] = 2;
        RoleLevelDic[roleID] = 1;
    }

    /// <summary>
    /// ORing 1 sets only the unlock bit, so skill bits already earned survive; state 6 becomes 7.
    /// The id must also be in RoleLevelDic, although only RoleStateDic changes.
    /// </summary>
    public void UnlockRole(int roleID) {
        if (!RoleStateDic.ContainsKey(roleID) || !RoleLevelDic.ContainsKey(roleID)) {
            return;
        }
        RoleStateDic[roleID] = (RoleStateDic[roleID] | 1);
    }
    //一键解锁动物
    public void UnlockAllRole(Action action = null) {
        // Shop entry 34 defines the bundle: getItem keys are the role ids to unlock, and
        // rewardItem pairs are prop id and amount given to PlayerData. The same two dictionaries
        // and action go into the panel's context.
        foreach (KeyValuePair<int, int> keyValuePair in ConfigDataT<TDShopData>.dataMap[34].getItem) {
            DataCenter.Instance.RoleDataHandle.UnlockRole(keyValuePair.Key);
        }
        foreach (KeyValuePair<int, int> keyValuePair in ConfigDataT<TDShopData>.dataMap[34].rewardItem) {
            DataCenter.Instance.PlayerData.AddProp(keyValuePair.Key, keyValuePair.Value);
        }
        TDGetPropContextInfo info = new TDGetPropContextInfo(ConfigDataT<TDShopData>.dataMap[34].getItem, ConfigDataT<TDShopData>.dataMap[34].rewardItem, action, false, "Image/TDIcons/GetPanelTitle");
        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
        if (panel != null) {
            panel.Show();
        }
    }
    //一键解锁武器
    public void UnlockAllWeapon() {
        Dictionary<int, int> gotItems = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> keyValuePair in ConfigDataT<TDShopData>.dataMap[33].getItem) {
            // Each listed equipment rises by exactly one level whatever its Value. gotItems only
            // sums Values for the panel display.
            DataCenter.Instance.RoleDataHandle.AddEquipmentLevel(keyValuePair.Key);
            if (gotItems.ContainsKey(keyValuePair.Key)) {
                gotItems[keyValuePair.Key] += keyValuePair.Value;
            }
            else {
                gotItems.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }
        // After the levels rise, each role config key whose remainder mod 1000 is 101 (for example
        // 3101) gets its configured weaponId written into RoleWeaponStateDic; the indexer adds any
        // entry that was missing.
        foreach (KeyValuePair<int, TDRoleData> keyValuePair in ConfigDataT<TDRoleData>.dataMap) {
            if (keyValuePair.Key % 1000 == 101) {
                DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[keyValuePair.Key] = ConfigDataT<TDRoleData>.dataMap[keyValuePair.Key].weaponId;
            }
        }
        // The panel lists only the equipment gained, so the reward dictionary is empty and no
        // callback is passed.
        TDGetPropContextInfo info = new TDGetPropContextInfo(gotItems, new Dictionary<int, int>(), null, false, "Image/TDIcons/GetPanelTitle");
        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
        if (panel != null) {
            panel.Show();
        }
    }

    /// <summary>
    /// Unknown ids count as locked. Only bit 0 decides, so state 6 (skills 1 and 2 set, no unlock
    /// bit) returns false.
    /// </summary>
    public bool CheckRoleUnlock(int id) {
        if (!RoleStateDic.ContainsKey(id)) {
            return false;
        }
        return (RoleStateDic[id] & 1) > 0;
    }
    /// <summary>
    /// The id must be in RoleLevelDic and TDRoleData: for a missing id the max check logs and
    /// returns false, and then the += throws KeyNotFoundException. The method returns false only
    /// when the level is already at or above maxGrde.
    /// </summary>
    public bool AddRoleLevel(int id, int num = 10) {
        if (CheckIsLevelMax(id)) {
            return false;
        }
        if (CheckIsLevelMax(id)) {
            TipData data = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级");
            TDTipPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDTipPanel>(data);
            panel.Show();
            RoleLevelDic[id] = ConfigDataT<TDRoleData>.dataMap[id].maxGrde;
        }
        else {
            // num (default 10) is added before clamping, so level 95 with maxGrde 100 becomes 105
            // and then 100; the task record still counts one role upgrade.
            RoleLevelDic[id] += num;

            // Every counter is 0 except m_UpgradeRoleNum = 1, and the record goes to
            // LogicSaveAction together with the player's TDShowTaskID.
            TDTaskLogic taskLogic = new TDTaskLogic();
            TDTaskLagicSaveInfo taskSaveInfo = new TDTaskLagicSaveInfo();
            taskSaveInfo.m_CollectFruitNum = 0;
            taskSaveInfo.m_FiveStarTaskNum = 0;
            taskSaveInfo.m_KillMonsterNum = 0;
            taskSaveInfo.m_LoginReward = 0;
            taskSaveInfo.m_PassNum = 0;
            taskSaveInfo.m_ThreeStarPassNum = 0;
            taskSaveInfo.m_UpgradeEquipmentNum = 0;
            taskSaveInfo.m_UpgradeRoleNum = 1;

            taskLogic.LogicSaveAction(taskSaveInfo,DataCenter.Instance.PlayerData.TDShowTaskID);

            if (RoleLevelDic[id] > ConfigDataT<TDRoleData>.dataMap[id].maxGrde) {
                RoleLevelDic[id] = ConfigDataT<TDRoleData>.dataMap[id].maxGrde;
            }
        }
        return true;
    }

    /// <summary>
    /// Same flow as AddRoleLevel, but on RoleTitlelDic with titleMaxGrde as the cap, a default step
    /// of 1 and no task record.
    /// </summary>
    public bool AddTitleLevel(int id, int num = 1) {
        if (CheckTitleIsLevelMax(id)) {
            return false;
        }
        if (CheckTitleIsLevelMax(id)) {
            TipData data = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级");
            TDTipPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDTipPanel>(data);
            panel.Show();
            RoleTitlelDic[id] = ConfigDataT<TDRoleData>.dataMap[id].titleMaxGrde;
        } else {
            RoleTitlelDic[id] += num;
            if (RoleTitlelDic[id] > ConfigDataT<TDRoleData>.dataMap[id].titleMaxGrde) {
                RoleTitlelDic[id] = ConfigDataT<TDRoleData>.dataMap[id].titleMaxGrde;
            }
        }
        return true;
    }

    /// <summary>
    /// Same flow as AddRoleLevel for equipment, with MaxLevel from TDEquipmentData and a default
    /// step of 1; a successful step sets m_UpgradeEquipmentNum to 1 in the task record.
    /// </summary>
    public bool AddEquipmentLevel(int id, int num = 1) {
        if (CheckEquipmentIsMaxLevel(id)) {
            return false;
        }
        if (CheckEquipmentIsMaxLevel(id)) {
            TipData data = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级");
            TDTipPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDTipPanel>(data);
            panel.Show();
            RoleEquipmentLevelDic[id] = ConfigDataT<TDEquipmentData>.dataMap[id].MaxLevel;
        } else {
            RoleEquipmentLevelDic[id] += num;

            TDTaskLogic taskLogic = new TDTaskLogic();
            TDTaskLagicSaveInfo taskSaveInfo = new TDTaskLagicSaveInfo();
            taskSaveInfo.m_CollectFruitNum = 0;
            taskSaveInfo.m_FiveStarTaskNum = 0;
            taskSaveInfo.m_KillMonsterNum = 0;
            taskSaveInfo.m_LoginReward = 0;
            taskSaveInfo.m_PassNum = 0;
            taskSaveInfo.m_ThreeStarPassNum = 0;
            taskSaveInfo.m_UpgradeEquipmentNum = 1;
            taskSaveInfo.m_UpgradeRoleNum = 0;

            taskLogic.LogicSaveAction(taskSaveInfo,DataCenter.Instance.PlayerData.TDShowTaskID);
        }

        // This clamp sits after the branch, so it bounds the result either way; level 4 with num 3
        // and MaxLevel 5 gives 7, then 5.
        if (RoleEquipmentLevelDic[id] > ConfigDataT<TDEquipmentData>.dataMap[id].MaxLevel) {
            RoleEquipmentLevelDic[id] = ConfigDataT<TDEquipmentData>.dataMap[id].MaxLevel;
        }
        return true;
    }

    /// <summary>
    /// upLv lets a caller ask whether upLv more levels would reach the cap: level 3, upLv 2 and
    /// MaxLevel 5 give true. An unknown id logs an error and reports not maxed.
    /// </summary>
    public bool CheckEquipmentIsMaxLevel(int id, int upLv = 0) {
        if (!RoleEquipmentLevelDic.ContainsKey(id)) {
            Logger.Error("No Such Equipment!");
            return false;
        }
        int level = RoleEquipmentLevelDic[id];
        return level + upLv >= ConfigDataT<TDEquipmentData>.dataMap[id].MaxLevel;
    }

    /// <summary>
    /// Same test against maxGrde for role levels, with the same false result for unknown ids.
    /// </summary>
    public bool CheckIsLevelMax(int id, int upLv = 0) {
        if (!RoleLevelDic.ContainsKey(id)) {
            Logger.Error("No Such Role!");
            return false;
        }
        int level = RoleLevelDic[id];
        return level + upLv >= ConfigDataT<TDRoleData>.dataMap[id].maxGrde;
    }

    /// <summary>
    /// Same test against titleMaxGrde for title levels.
    /// </summary>
    public bool CheckTitleIsLevelMax(int id, int upLv = 0) {
        if (!RoleTitlelDic.ContainsKey(id)) {
            Logger.Error("No Such Role!");
            return false;
        }
        int level = RoleTitlelDic[id];
        return level + upLv >= ConfigDataT<TDRoleData>.dataMap[id].titleMaxGrde;
    }

    /// <summary>
    /// Offsets the base id by level minus one, so id 1001 at level 3 gives 1003. The method throws
    /// if the id has no level entry.
    /// </summary>
    public int BindIdWithLevel(int id) {
        return (RoleLevelDic[id] - 1 + id);
    }

    /// <summary>
    /// Level 0 maps to the base id itself, the same as level 1; id 2001 at level 4 gives 2004.
    /// </summary>
    public int EquipmentIdWithLevel(int id) {
        if (RoleEquipmentLevelDic[id] - 1 < 0)
            return id;
        
        return (RoleEquipmentLevelDic[id] - 1 + id);
    }

    /// <summary>
    /// Tests bit skillPos of the state; slot 1 uses mask 2 because bit 0 holds the unlock flag. The
    /// id must exist in RoleStateDic.
    /// </summary>
    public bool CheckRoleSkillUnlock(int roleId, int skillPos) {
        int state = RoleStateDic[roleId];
        return (state & (1 << skillPos)) > 0;
    }

    // 解锁等级达到的技能
    public void ConfigSkillUnlock(int roleID) {
        // skillLockGrade[i] is the level needed for slot i + 1, because slot numbering skips the
        // unlock bit. With the list {1, 5, 10} and level 6, slots 1 and 2 open. This reads
        // RoleData, not TDRoleData.
        int level = RoleLevelDic[roleID];
        List<int> lvList = ConfigDataT<RoleData>.dataMap[roleID].skillLockGrade;
        for (int i = 0; i < lvList.Count; ++i) {
            if (level >= lvList[i]) {
                UnlockRoleSkill(roleID, i + 1);
            }
        }
    }

    /// <summary>
    /// Returns true only when the bit is newly set. Slot 0 would address the unlock bit itself, so
    /// slot numbers start at 1.
    /// </summary>
    public bool UnlockRoleSkill(int roleId, int skillPos) {
        if (!RoleStateDic.ContainsKey(roleId)) {
            Logger.Error("No Such Role!");
            return false;
        }
        int state = RoleStateDic[roleId];
        // For slots 1 and above the mask is at least 2, so a bit already set gives a value above
        // 1, and the call returns false without writing.
        if ((state & (1 << skillPos)) > 1) {
            return false;
        }
        state |= (1 << skillPos);
        RoleStateDic[roleId] = state;
        return true;
    }

    /// <summary>
    /// Among locked roles, returns the one with the highest price, trying cost type 0 first, then
    /// diamond, then gold. It returns 0 when no locked role falls into these buckets. Each bucket
    /// is keyed by price, so of two roles with the same price only the one enumerated later is
    /// kept. Locked roles 1001 (diamond 50) and 1002 (gold 300), with no type-0 role, return 1001.
    /// </summary>
    public int PriceHighestAndDontUnlockRole() {
        Dictionary<int, int> normalPriceDic = new Dictionary<int, int>();
        Dictionary<int, int> goldPriceDic = new Dictionary<int, int>();
        Dictionary<int, int> diamondPriceDic = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> keyValuePair in RoleStateDic) {
            if (!CheckRoleUnlock(keyValuePair.Key)) {
                switch (ConfigDataT<TDRoleData>.dataMap[keyValuePair.Key].costType) {
                case 0:
                    normalPriceDic[ConfigDataT<TDRoleData>.dataMap[keyValuePair.Key].costValue] = keyValuePair.Key;
                    break;
                case (int)EnumDataDef.TDPropDataName.owngold:
                    goldPriceDic[ConfigDataT<TDRoleData>.dataMap[keyValuePair.Key].costValue] = keyValuePair.Key;
                    break;
                case (int)EnumDataDef.TDPropDataName.owndiamond:
                    diamondPriceDic[ConfigDataT<TDRoleData>.dataMap[keyValuePair.Key].costValue] = keyValuePair.Key;
                    break;
                }
            }
        }
        List<int> priceKeyList = new List<int>();
        if(normalPriceDic.Count > 0) {
            foreach(KeyValuePair<int, int> keyValuePair in normalPriceDic) {
                priceKeyList.Add(keyValuePair.Key);
            }
            priceKeyList.Sort();
            return normalPriceDic[priceKeyList[priceKeyList.Count - 1]];
        }  else if (diamondPriceDic.Count > 0) {
            foreach (KeyValuePair<int, int> keyValuePair in diamondPriceDic) {
                priceKeyList.Add(keyValuePair.Key);
            }
            priceKeyList.Sort();
            return diamondPriceDic[priceKeyList[priceKeyList.Count - 1]];
        } else if (goldPriceDic.Count > 0) {
            foreach (KeyValuePair<int, int> keyValuePair in goldPriceDic) {
                priceKeyList.Add(keyValuePair.Key);
            }
            priceKeyList.Sort();
            return goldPriceDic[priceKeyList[priceKeyList.Count - 1]];
        }
        return 0;
    }
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any drawn index is valid. With no
    /// unlocked role the list is empty, and indexing it throws.
    /// </summary>
    public int RandomAndUnlockRole() {
        List<int> roleIdList = new List<int>();
        foreach (KeyValuePair<int, int> keyValuePair in RoleStateDic) {
            if (CheckRoleUnlock(keyValuePair.Key)) {
                roleIdList.Add(keyValuePair.Key);
            }
        }
        return roleIdList[UnityEngine.Random.Range(0, roleIdList.Count)];
    }
    /// <summary>
    /// Because the test is &lt;=, ties go to the role enumerated last, and 0 is returned when no
    /// unlocked role has a level entry.
    /// </summary>
    public int LevelMaxRole() {
        int roleId = 0;
        int _maxLevel = 0;
        foreach (KeyValuePair<int, int> keyValuePair in RoleLevelDic) {
            if (CheckRoleUnlock(keyValuePair.Key)) {
                if (_maxLevel <= keyValuePair.Value) {
                    _maxLevel = keyValuePair.Value;
                    roleId = keyValuePair.Key;
                }
            }
        }
        return roleId;
    }

    /// <summary>
    /// An empty RoleStateDic counts as all unlocked.
    /// </summary>
    public bool IsAllRoleUnlock() {
        foreach (KeyValuePair<int, int> keyValuePair in RoleStateDic) {
            if (!CheckRoleUnlock(keyValuePair.Key)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Equipment level 0 means not yet obtained, so any such entry makes this false; an empty
    /// dictionary gives true. The dictionary is read through DataCenter.Instance rather than this
    /// instance.
    /// </summary>
    public bool IsAllWeaponUnlock() {
        foreach (KeyValuePair<int, int> keyValuePair in DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic) {
            if (keyValuePair.Value == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 判断该角色是否存在
    /// </summary>
    public bool isRole(int id) {
        // A role exists only if it is in RoleStateDic; the level and title dictionaries are not
        // checked.
        bool isRole = false;
        if(RoleStateDic.ContainsKey(id))isRole = true;

        return isRole;
    }


    /// <summary>
    /// Each dictionary is rebuilt from its SystemConfig string with '|' and ':' as separators, the
    /// same pair SaveConfigData writes with. RoleEquipmentLevelDic is stored under the name
    /// RoleEquipmentDic. Calling this again discards unsaved changes.
    /// </summary>
    public void LoadConfigData() {
        RoleStateDic = Misc.StringToDict<int, int>(SystemConfig.Instance.RoleStateDic, '|', ':');
        RoleLevelDic = Misc.StringToDict<int, int>(SystemConfig.Instance.RoleLevelDic, '|', ':');
        RoleTitlelDic = Misc.StringToDict<int, int>(SystemConfig.Instance.RoleTitlelDic, '|', ':');
        RoleWeaponStateDic = Misc.StringToDict<int, int>(SystemConfig.Instance.RoleWeaponStateDic, '|', ':');
        RoleEquipmentLevelDic = Misc.StringToDict<int, int>(SystemConfig.Instance.RoleEquipmentDic, '|', ':');
        curRoleID = SystemConfig.Instance.curRoleID;
    }

    /// <summary>
    /// All five strings and curRoleID are assigned before SystemConfig.SaveConfig, so the saved
    /// config holds the full set at once.
    /// </summary>
    public void SaveConfigData() {
        SystemConfig.Instance.RoleStateDic = Misc.DictToString(RoleStateDic, '|', ':');
        SystemConfig.Instance.RoleLevelDic = Misc.DictToString(RoleLevelDic, '|', ':');
        SystemConfig.Instance.RoleTitlelDic = Misc.DictToString(RoleTitlelDic, '|', ':');
        SystemConfig.Instance.RoleWeaponStateDic = Misc.DictToString(RoleWeaponStateDic, '|', ':');
        SystemConfig.Instance.RoleEquipmentDic = Misc.DictToString(RoleEquipmentLevelDic, '|', ':');
        SystemConfig.Instance.curRoleID = curRoleID;
        SystemConfig.SaveConfig();
    }

}
