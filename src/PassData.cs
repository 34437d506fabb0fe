using System.Collections.Generic;

/// <summary>
/// Pass table: one row per pass, keyed by pass id.
/// </summary>
public class PassData : ConfigDataT<PassData>
{
    public static readonly string fileName = "Data/XML/PassData";

    public PassData()
    {
    }

    public int id { get; set; }

    /// <summary>
    /// TDPassMissionType ids of the pass's three missions, and their targets.
    /// </summary>
    public List<int> missionID { get; set; }
    public List<int> missionValue { get; set; }

    /// <summary>
    /// One-time reward prop id and count per mission.
    /// </summary>
    public List<int> disposableRewardID { get; set; }
    public List<int> disposableRewardValue { get; set; }

    public Dictionary<int, int> oneStarReward { get; set; }
    public Dictionary<int, int> twoStarReward { get; set; }
    public Dictionary<int, int> threeStarReward { get; set; }

    public int bossHP { get; set; }

    /// <summary>
    /// BossData id of the pass's boss.
    /// </summary>
    public int bossID { get; set; }

    /// <summary>
    /// Icon name under Image/TDIcons/.
    /// </summary>
    public string bossIconPath { get; set; }

    public string BGMusic { get; set; }

    public float RunRate { get; set; }

    /// <summary>
    /// Seconds of the boss countdown.
    /// </summary>
    public float TimeBoss { get; set; }

    /// <summary>
    /// LevelConfig id of the pass's map.
    /// </summary>
    public int MapId { get; set; }

    /// <summary>
    /// Cloud material names under the environment's Cloud folder.
    /// </summary>
    public string cloudIDOne { get; set; }
    public string cloudIDTwo { get; set; }

    /// <summary>
    /// Position of the pass on the level-select map.
    /// </summary>
    public float PositionX { get; set; }
    public float PositionY { get; set; }

    /// <summary>
    /// Old skin: at least four entries ([3] is the red-packet flag).
    /// </summary>
    public List<int> starAward { get; set; }
    public string star2Content { get; set; }
    public string star3Content { get; set; }
    public int passRewards { get; set; }

    /// <summary>Game modes of the pass (keys), read by the old PassInfoPanel.</summary>
    public Dictionary<int, int> gameMode { get; set; }
}
