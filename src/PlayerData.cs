using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The player's props, settings, guides, daily sign-in and tasks. The saved fields are read from
/// SystemConfig.Instance (LocalSetting) when built and written back by SaveConfigData; the rest
/// only live while the program runs.
/// </summary>
public class PlayerData
{
    public PlayerData()
    {
        LoadConfigData();
    }

    #region saved in LocalSetting
    /// <summary>
    /// Prop id to count (60000 energy, 60001 gold, 60002 diamond, 60003 herb, ...).
    /// </summary>
    public Dictionary<int, int> TDPropDataInfo { get; set; }
    public Dictionary<int, int> TDShopIDDict { get; set; }
    public Dictionary<int, int> GuideGroup { get; set; }
    public List<int> FinishedGuides { get; set; }
    public Dictionary<int, int> TaskState { get; set; }
    public Dictionary<int, int> TaskCount { get; set; }
    /// <summary>
    /// TD task id to state: -1 counted, 0 not finished, 1 can claim, 2 claimed.
    /// </summary>
    public Dictionary<int, int> TDTaskState { get; set; }
    /// <summary>
    /// TD task id to progress.
    /// </summary>
    public Dictionary<int, int> TDTaskCount { get; set; }
    /// <summary>
    /// The TD task ids on show; empty means every task counts.
    /// </summary>
    public List<int> TDShowTaskID { get; set; }
    /// <summary>
    /// Pass id, then one map per pass mission i holding {i + 1: state}; state 0 waiting, 1 can
    /// claim, 2 claimed.
    /// </summary>
    public Dictionary<int, List<Dictionary<int, int>>> TDPassTaskState { get; set; }
    public Dictionary<string, int> PaiHang { get; set; }

    public int Vip { get; set; }
    public int VipReward { get; set; }
    public int GameSoundCol { get; set; }
    public int GameAudio { get; set; }
    public int LandGameDay { get; set; }
    public int LandGameYear { get; set; }
    public int LotteryCount { get; set; }
    public int Lottery { get; set; }
    public DateTime LotteryTime { get; set; }
    public int SignDay { get; set; }
    public string DailyNum { get; set; }
    public int RefreshTaskCount { get; set; }
    public int CompletedTaskCount { get; set; }
    public int CurEndlessTaskCnt { get; set; }
    public int QualityLevel { get; set; }
    public int ShieldGuideFinished { get; set; }
    public int ShengjiangGuideFinished { get; set; }
    public int WeaponSkillGuideFinished { get; set; }
    public int TDGuideStep { get; set; }
    public int TDAmount { get; set; }
    public int EquipmentGuide { get; set; }
    public int TDMainPanelGralicClickCount { get; set; }
    public int TDShopPanelGiftBtnClickCount { get; set; }
    public string UserName { get; set; }

    /// <summary>
    /// LocalSetting.GameMode, 1 unless changed.
    /// </summary>
    public GameModeType curGameMode
    {
        get { return (GameModeType)mGameMode; }
    }
    #endregion

    #region only during the run
    public bool isSkill;
    public bool isVictory_flag;
    public bool IsQuit;
    public bool IsSign;
    public int GameBattleBossSpaceState;
    public List<int> BossData = new List<int>();
    public bool isFirstOpenCharacterUI = true;
    public bool IsFirstOpenPetUI = true;
    public int DailyChooseRole;
    public int SuperQiangBought;
    #endregion

    public bool IsMusicOpen
    {
        get { return GameSoundCol > 0; }
    }

    public bool IsSoundOpen
    {
        get { return GameAudio > 0; }
    }

    private int mGameMode;
    /// <summary>
    /// Bit i set: the reward of sign-in day i (0-6) was claimed (LocalSetting.DailyRegistration).
    /// </summary>
    private int mDailyState;

    #region props
    /// <summary>
    /// A role id unlocks the role, an equipment id raises its level by n (a weapon is also given
    /// to its role), any other id adds n to the prop. Saves and tells the watchers.
    /// </summary>
    public void AddProp(int id, int n)
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        if (roles != null && roles.isRole(id))
        {
            roles.UnlockRole(id);
            RolesChanged(roles);
        }
        else if (roles != null && roles.RoleEquipmentLevelDic != null && roles.RoleEquipmentLevelDic.ContainsKey(id))
        {
            if (n > 0)
            {
                roles.AddEquipmentLevel(id, n);
            }
            // A weapon (type 1) goes to the role it belongs to, as the lottery does.
            if (ConfigDataT<TDEquipmentData>.dataMap.ContainsKey(id) && ConfigDataT<TDEquipmentData>.dataMap[id].Type == 1)
            {
                foreach (KeyValuePair<int, TDRoleData> role in ConfigDataT<TDRoleData>.dataMap)
                {
                    if (role.Value.weaponId == id && roles.RoleWeaponStateDic.ContainsKey(role.Key))
                    {
                        roles.RoleWeaponStateDic[role.Key] = id;
                        break;
                    }
                }
            }
            RolesChanged(roles);
        }
        else
        {
            if (TDPropDataInfo.ContainsKey(id))
            {
                TDPropDataInfo[id] += n;
            }
            else
            {
                TDPropDataInfo.Add(id, n);
            }
        }
        PropChanged();
    }

    /// <summary>
    /// False, and nothing changes, when the player has fewer than n. Id 0 or n &lt;= 0 costs
    /// nothing.
    /// </summary>
    public bool MinusProp(int id, int n)
    {
        if (!CheckPropEnough(id, n))
        {
            return false;
        }
        if (id == 0 || n <= 0)
        {
            return true;
        }
        TDPropDataInfo[id] -= n;
        PropChanged();
        return true;
    }

    public bool CheckPropEnough(int id, int n)
    {
        if (id == 0 || n <= 0)
        {
            return true;
        }
        int have;
        return TDPropDataInfo.TryGetValue(id, out have) && have >= n;
    }

    /// <summary>
    /// Grants an id of any kind, as AddProp: a role id unlocks the role (the count does not
    /// matter, 0 is the usual).
    /// </summary>
    public void AllAdd(int id, int n)
    {
        AddProp(id, n);
    }

    private static void RolesChanged(RoleDataHandle roles)
    {
        roles.SaveConfigData();
        SingletonNoMono<BindingWatcher>.Instance.Notify(BindingDataBase.ClassType.RoleDataHandle, roles);
    }

    private void PropChanged()
    {
        SaveConfigData();
        SingletonNoMono<BindingWatcher>.Instance.Notify(BindingDataBase.ClassType.PlayeData, this);
    }
    #endregion

    #region daily sign-in
    /// <summary>
    /// True when the reward of sign-in day `day` is claimed. After the seventh day was claimed on
    /// an earlier day, a new week starts: the days are cleared, SignDay goes back to 0 and the
    /// answer is false.
    /// </summary>
    public bool DailyDayCheck(int day)
    {
        if (day >= 6 && DailyStateCheck(6) && !SignedToday())
        {
            mDailyState = 0;
            SignDay = 0;
            SaveConfigData();
            return false;
        }
        return DailyStateCheck(day);
    }

    public bool DailyStateCheck(int day)
    {
        if (day < 0 || day > 30)
        {
            return false;
        }
        return (mDailyState & (1 << day)) != 0;
    }

    /// <summary>
    /// Marks the reward of day `day` claimed. SignDay does not move: GSMain moves it on the next
    /// day.
    /// </summary>
    public void DailyStateAdd(int day)
    {
        if (day < 0 || day > 30)
        {
            return;
        }
        mDailyState |= (1 << day);
    }

    private bool SignedToday()
    {
        DateTime now = DateTime.Now;
        return LandGameYear == now.Year && LandGameDay == now.DayOfYear;
    }
    #endregion

    #region save
    public void LoadConfigData()
    {
        LocalSetting s = SystemConfig.Instance;
        TDPropDataInfo = ToDict(s.TDPropDataInfo);
        TDShopIDDict = ToDict(s.TDShopIDDict);
        GuideGroup = ToDict(s.GuideGroup);
        FinishedGuides = ToList(s.FinishedGuides);
        TaskState = ToDict(s.TaskState);
        TaskCount = ToDict(s.TaskCount);
        TDTaskState = ToDict(s.TDTaskState);
        TDTaskCount = ToDict(s.TDTaskCount);
        TDShowTaskID = ToList(s.TDShowTaskID);
        TDPassTaskState = Misc.StringToDictList(s.TDPassTaskState, '|', ':', '*', '/');
        PaiHang = Misc.StringToDict<string, int>(s.PaiHang, '|', ':');

        Vip = s.Vip;
        VipReward = s.VipReward;
        mGameMode = s.GameMode;
        GameSoundCol = s.GameSoundCol;
        GameAudio = s.GameAudio;
        mDailyState = s.DailyRegistration;
        LandGameDay = s.LandGameDay;
        LandGameYear = s.LandGameYear;
        LotteryCount = s.LotteryCount;
        Lottery = s.Lottery;
        LotteryTime = ToTime(s.LotteryTime);
        SignDay = s.SignDay;
        DailyNum = s.DailyNum;
        RefreshTaskCount = s.RefreshTaskCount;
        CompletedTaskCount = s.CompletedTaskCount;
        CurEndlessTaskCnt = s.CurEndlessTaskCnt;
        QualityLevel = s.QualityLevel;
        ShieldGuideFinished = s.ShieldGuideFinished;
        ShengjiangGuideFinished = s.ShengjiangGuideFinished;
        WeaponSkillGuideFinished = s.WeaponSkillGuideFinished;
        TDGuideStep = s.TDGuideStep;
        TDAmount = s.TDAmount;
        EquipmentGuide = s.EquipmentGuide;
        TDMainPanelGralicClickCount = s.TDMainPanelGralicClickCount;
        TDShopPanelGiftBtnClickCount = s.TDShopPanelGiftBtnClickCount;
        UserName = s.UserName;
    }

    /// <summary>
    /// Copies every saved field into SystemConfig.Instance and writes the save file.
    /// </summary>
    public void SaveConfigData()
    {
        LocalSetting s = SystemConfig.Instance;
        s.TDPropDataInfo = Misc.DictToString(TDPropDataInfo, '|', ':');
        s.TDShopIDDict = Misc.DictToString(TDShopIDDict, '|', ':');
        s.GuideGroup = Misc.DictToString(GuideGroup, '|', ':');
        s.FinishedGuides = Misc.ListToString(FinishedGuides, '*');
        s.TaskState = Misc.DictToString(TaskState, '|', ':');
        s.TaskCount = Misc.DictToString(TaskCount, '|', ':');
        s.TDTaskState = Misc.DictToString(TDTaskState, '|', ':');
        s.TDTaskCount = Misc.DictToString(TDTaskCount, '|', ':');
        s.TDShowTaskID = Misc.ListToString(TDShowTaskID, '*');
        s.TDPassTaskState = Misc.DictListToString(TDPassTaskState, '|', ':', '*', '/');
        s.PaiHang = Misc.DictToString(PaiHang, '|', ':');

        s.Vip = Vip;
        s.VipReward = VipReward;
        s.GameMode = mGameMode;
        s.GameSoundCol = GameSoundCol;
        s.GameAudio = GameAudio;
        s.DailyRegistration = mDailyState;
        s.LandGameDay = LandGameDay;
        s.LandGameYear = LandGameYear;
        s.LotteryCount = LotteryCount;
        s.Lottery = Lottery;
        s.LotteryTime = LotteryTime.ToString("o", CultureInfo.InvariantCulture);
        s.SignDay = SignDay;
        s.DailyNum = DailyNum;
        s.RefreshTaskCount = RefreshTaskCount;
        s.CompletedTaskCount = CompletedTaskCount;
        s.CurEndlessTaskCnt = CurEndlessTaskCnt;
        s.QualityLevel = QualityLevel;
        s.ShieldGuideFinished = ShieldGuideFinished;
        s.ShengjiangGuideFinished = ShengjiangGuideFinished;
        s.WeaponSkillGuideFinished = WeaponSkillGuideFinished;
        s.TDGuideStep = TDGuideStep;
        s.TDAmount = TDAmount;
        s.EquipmentGuide = EquipmentGuide;
        s.TDMainPanelGralicClickCount = TDMainPanelGralicClickCount;
        s.TDShopPanelGiftBtnClickCount = TDShopPanelGiftBtnClickCount;
        s.UserName = UserName;
        SystemConfig.SaveConfig();
    }

    private static Dictionary<int, int> ToDict(string text)
    {
        return Misc.StringToDict<int, int>(text, '|', ':');
    }

    private static List<int> ToList(string text)
    {
        return Misc.StringToList<int>(text, '*');
    }

    /// <summary>
    /// The save keeps an invariant round-trip stamp; an older stamp in the current culture is
    /// also read, and anything else gives now.
    /// </summary>
    private static DateTime ToTime(string text)
    {
        DateTime time;
        if (!string.IsNullOrEmpty(text))
        {
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time))
            {
                return time;
            }
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
        }
        return DateTime.Now;
    }

    #endregion
}
