using System.Collections.Generic;

/// <summary>
/// The player's pass progress, read from SystemConfig.Instance (LocalSetting) when built and
/// written back by SaveConfigData.
/// </summary>
public class PassDataHandle
{
    public PassDataHandle()
    {
        LoadConfigData();
    }

    /// <summary>
    /// Pass id to state: -1 locked, 0 open, 1-3 the best stars; key 0 is also PassInfo.RStrengthen_Teach.
    /// </summary>
    public Dictionary<int, int> PassInfo { get; set; }

    /// <summary>
    /// Best score per pass, index = pass id - 1.
    /// </summary>
    public List<int> HighScores { get; set; }

    /// <summary>
    /// Rank per pass, index = pass id - 1.
    /// </summary>
    public List<int> Rank { get; set; }

    public int curGamePass { get; set; }

    public int curUnlockPass { get; set; }

    public int LastLevelGamePass { get; set; }

    /// <summary>
    /// Number of PassData rows minus one, set when the save was first made.
    /// </summary>
    public int MaxPassCount { get; set; }

    public void LoadConfigData()
    {
        LocalSetting s = SystemConfig.Instance;
        PassInfo = Misc.StringToDict<int, int>(s.PassInfo, '|', ':');
        HighScores = Misc.StringToList<int>(s.HighScores, '*');
        Rank = Misc.StringToList<int>(s.Rank, '*');
        curGamePass = s.curGamePass;
        curUnlockPass = s.curUnlockPass;
        LastLevelGamePass = s.LastLevelGamePass;
        MaxPassCount = s.MaxPassCount;
    }

    public void SaveConfigData()
    {
        LocalSetting s = SystemConfig.Instance;
        s.PassInfo = Misc.DictToString(PassInfo, '|', ':');
        s.HighScores = Misc.ListToString(HighScores, '*');
        s.Rank = Misc.ListToString(Rank, '*');
        s.curGamePass = curGamePass;
        s.curUnlockPass = curUnlockPass;
        s.LastLevelGamePass = LastLevelGamePass;
        s.MaxPassCount = MaxPassCount;
        SystemConfig.SaveConfig();
    }
}
