/*
 * Holds per-run game state as a MonoBehaviour singleton: counters, health, score, timers and flags
 * that Init resets from player, role and config data at the start of a run. AddScore, AddHp and
 * MinusHp change score and health and notify the prop and task systems. CalDistance tracks the
 * distance to the section end point and, once it is passed, triggers the win and saves task
 * progress. CountStar and PassMissionCompleted turn pass mission ids into a stored best star
 * count, and RoleSkill grants limited free uses per role skill.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData:MonoBehaviour
{
    private static GameData m_Instance = null;
	
	/// <summary>
	/// Instance returns the cached object, else searches the scene, and only creates a new
	/// GameObject carrying the component when none is found; Awake also claims the slot for the
	/// first instance that wakes.
	/// </summary>
	public static GameData Instance
	{
		get{
			if(m_Instance == null)
			{
               m_Instance = FindObjectOfType(typeof(GameData)) as GameData;
               if (m_Instance == null) 
               {
                   m_Instance = new GameObject(typeof(GameData).ToString(), typeof(GameData)).GetComponent<GameData>();
               }
			}
		    return m_Instance;
		}
	}
    public bool IsPlaying;
    public float Distance;
    public float LastDistance;
    public float EndDistance;
    public int CurHp;
    public int MaxHp;
    public int TempCurHp;
    public int TempMaxHp;

    public int BossCurHp;
    public int BossMaxHp;

    public int BattleSpaceKillMasterNum;

    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    public List<int> goalsInneed
    {
        get;
        set;
    }
    // 已完成的目标
    public int GoalsCtn
    {
        get;
        set;
    }
    // 磁力计时器
    public Timer MagnetTimer
    {
        get;
        set;
    }

    // 护盾计时器
    public Timer ShieldTimer
    {
        get;
        set;
    }
    // 加速度计时器
    public Timer SpeedTimer
    {
        get;
        set;
    }

    // 当前跑酷分数
    public int CurScore
    {
        get;
        set;
    }

    public int SingleJumprNum;
    public int MultJumprNum;
    public int MagnetUseNum;
    public int HugeUseNum;
    public int FlyUseNum;
    public int KillObstacle;
    public int BoundCount;

    public int GoldStarNum;
    public int SilverStarNum;
    public int CopperStarNum;
    public int BalloonNum;

    public float BattleDistance;
    public float BattleLastDistance;
    public float BattleEndDistance;
    public int FirstBarGameID;
    public int FirstBarGameScore;


    //跑酷赢了，stop了
    public bool WinStop
    {
        get;
        set;
    }

    //玩家获取的道具的数量 key ItemId value 个数
    public Dictionary<int,int>  GainPropCtn
    {
        get;
        set;
    }

    //游戏内部的一些信息
    //1 表示无尽赛道已经切换成功,由于目前的无尽赛道切换是异步进行的。
    //1 bit true 切回普通赛道
    //2 bit  true 切到无尽赛道
    public Dictionary<int,int> GameOtherInfo
    {
        get ;
        set ;
    }

    public int CurEndlessTaskCnt
    {
        get;
        set;
    }

    public Vector3 RolePrePos
    {
        get;
        set;
    }

    public float DashTime
    {
        get; set;
    }

    public float magnetTime
    {
        get; set;
    }

    public float shieldTime
    {
        get; set;
    }

    public float speedTime
    {
        get; set;
    }
    //预先的move距离，主要是磁力吸到的东西在判断时只计算了单程的距离，这里需要补足
    public Vector3 PreMoveDelta
    {
        get;
        set;
    }

    //死亡模式
    public EnumDataDef.TDDeadMode pDeadMode
    {
        get;
        set;
    }

    public EGameMode pGameMode
    {
        get;
        set;
    }

    /// <summary>
    /// Must run after CreateSectionManager has its end point and DataCenter has the current role,
    /// since Distance and the health values are read from them; the prop, info and goal collections
    /// are replaced, so entries from a previous run are dropped.
    /// </summary>
    public void Init()
    {
        pDeadMode = EnumDataDef.TDDeadMode.normal;
        pGameMode = EGameMode.NormalGame;
        SnowEffectItem = null;
        EndlessRunDistance = 0f;
        IsGameStartAnimPlay = false;
        FreeRebornCount = 0;
        FreeShieldCount = 0;
        DeadType = EnumDataDef.DeadType.OutOfRoadDead;
        CurEndlessTaskCnt = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;
        CurScore = 0;
        // Distance starts as the end point's z, the same value CalDistance gives for a role at z
        // 0.
        Distance = CreateSectionManager.Instance.pEndPoint.z;
        GoalsCtn = 0;
        SpecStar_YellowStar = 0;
        SpecStar_OrangeStar = 0;
        SpecStar_BlueStar = 0;
        BossCurHp = 0;
        BossMaxHp = 0;
        BattleSpaceKillMasterNum = 0;
        KillMasterNum = 0;
        SingleJumprNum = 0;
        MultJumprNum = 0;
        MagnetUseNum = 0;
        HugeUseNum = 0;
        FlyUseNum = 0;
        KillObstacle = 0;
        BoundCount = 0;
        GoldStarNum = 0;
        SilverStarNum = 0;
        CopperStarNum = 0;
        BalloonNum = 0;
        FirstBarGameID = 0;
        FirstBarGameScore = 0;
        ChangeSideX = 0f;
        RolePrePos = Vector3.zero;
        IsPlaying = true;
        IsWin = false;
        IsLose = false;
        GainPropCtn = new Dictionary<int, int>();
        GameOtherInfo = new Dictionary<int, int>();
        goalsInneed = new List<int>();

        int roleId = DataCenter.Instance.RoleDataHandle.curRoleID;
        RoleDataHandle roleHandle = DataCenter.Instance.RoleDataHandle;
        int attrId = roleHandle.BindIdWithLevel(DataCenter.Instance.RoleDataHandle.curRoleID);
        // Both health values are the attribute hp for the current role's level id, plus 1 when the
        // player's Vip is above 0; a table hp of 3 gives 4 for such a player.
        CurHp = DataCenter.Instance.PlayerData.Vip > 0 ? ConfigDataT<TDRoleAttrData>.dataMap[attrId].hp + 1 : ConfigDataT<TDRoleAttrData>.dataMap[attrId].hp;
        MaxHp = DataCenter.Instance.PlayerData.Vip > 0 ? ConfigDataT<TDRoleAttrData>.dataMap[attrId].hp + 1 : ConfigDataT<TDRoleAttrData>.dataMap[attrId].hp;
        AddPerScore = ConfigDataT<TDRoleData>.dataMap[roleId].AddPerScore;
        TempCurHp = CurHp;
        TempMaxHp = MaxHp;
        Atk = ConfigDataT<RoleData>.dataMap[roleId].atk;
        GetItemTime = Time.time;
        ItemVoiceIndex = 0;
        GetCoinTime = Time.time;
        CoinVoiceIndex = 0;
    }

    public int AddingScore
    {
        get;
        set;
    }

    public int AddPerScore
    {
        get;
        set;
    }

    /// <summary>
    /// Non-positive scores are ignored. The score is scaled by 1 plus the equipped trousers'
    /// ScorePlus, or by 1.2 plus it when the role's skill is 9101, the role's level reaches
    /// skillLockGrade, and itemId is one of the listed special stars. With ScorePlus 0.5, a score
    /// of 10 adds 15 normally and 17 with the bonus, truncated toward zero; AddingScore keeps the
    /// unscaled value.
    /// </summary>
    public void AddScore(int score, int itemId = 0)
    {
        if (score <= 0)
        {
            return;
        }

        RoleDataHandle roleHandle = DataCenter.Instance.RoleDataHandle;
        int curRoleId = roleHandle.curRoleID;
        int trousersId = roleHandle.EquipmentIdWithLevel(ConfigDataT<TDRoleData>.dataMap[curRoleId].trousersID);
        AddingScore = score;

        bool skillActive = ConfigDataT<TDRoleData>.dataMap[curRoleId].skillID == 9101
            && roleHandle.RoleLevelDic[curRoleId] >= ConfigDataT<TDRoleData>.dataMap[curRoleId].skillLockGrade;
        bool bonusItem = itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Huluobo || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Jinxing || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Putao || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Shuangjinxing || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Xiangjiao || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Xiguapian || itemId == (int)EnumDataDef.TDPropDataName.SpecStar_Yumi;

        if (skillActive && bonusItem)
        {
            CurScore += (int)(score * (1.2f + ConfigDataT<TDEquipmentAttr>.dataMap[trousersId].ScorePlus));
        }
        else
        {
            CurScore += (int)(score * (1f + ConfigDataT<TDEquipmentAttr>.dataMap[trousersId].ScorePlus));
        }
        // The endless task receives the raw score, not the scaled amount added to CurScore.
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Score, score);
    }

    //一命回满血的次数
    public int FreeReoveryTime
    {
        get;
        set;
    }

    /// <summary>
    /// Health is capped at MaxHp, so 3 of 4 plus 2 gives 4; the HP_Add prop notice is sent even
    /// when the cap absorbs the gain.
    /// </summary>
    public void AddHp (int hp, float vposx = 0, float vposy = 0, float vposz = 0)
    {
        CurHp += hp;
        if (CurHp > MaxHp)
        {
            CurHp = MaxHp;
        }

        DLPropTotalInfo totalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.HP_Add, 0, vposx, vposy, vposz);
        MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);

    }

    public float EndlessRunDistance
    {
        get;
        set;
    }

    //减血，挂了返回true,没挂返回false
    public bool MinusHp(int hp, EnumDataDef.TDDeadMode deadMode)
    {
        bool ret = false;

        // Pass 0 never takes damage, and a role already at 0 hp returns false with no effects.
        if (DataCenter.Instance.PassData.curGamePass == 0)
        {
            return false;
        }

        int vPreHp = CurHp;
        if (CurHp <= 0)
        {
            return ret;
        }

        // Any hp up to 5000 costs exactly one point; larger values subtract in full, so 3 hp hit
        // by 7000 drops to -6997 and is clamped to 0 below.
        if(hp>5000)
        {
            CurHp -= hp;
        }
        else
        {
            CurHp--;
        }

        if (CurHp <= 0)
        {
            CurHp = 0;
            pDeadMode = deadMode;
        }

        DLPropTotalInfo totalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.HP_S, 0, 0, 0, 0);
        MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);

        // Reaching 0 ends any spring rise and makes the running role lose; the camera shake and
        // floating text below still run on this fatal hit.
        if (CurHp <= 0)
        {
            if (Instance.IsSpringUp)
            {
                Instance.IsSpringUp = false;
            }

            RoleService.Instance.GetRunningRole().Lose();

            ret = true;
        }

        CameraManager.Instance.pMainCamera.pCameraLogic.Shake();

        Transform roleTrans = RoleService.Instance.GetRunningRole().transform;

        // The text shows -1 for a survived hit, or the whole previous hp when the hit is fatal, so
        // losing 2 hp to a 7000 hit shows -2.
        MiscUIAnimation.UpdateScoreShow(roleTrans,CurHp>0?"-1": "-" + vPreHp.ToString(),"Prefabs/Base/UpScore");

        return ret;
    }
    public float DeltaTime;
    //记录上次变换的道路
    public int PreRoadIndex;
    public float ChangeSideX;
    //弹簧上升状态
    public bool IsSpringUp;
    //弹簧上升持续时间
    public float springUpTotalTime;
    //弹簧上升经过的时间
    public float springUpTime;
    public EnumDataDef.AnimState PreAnimState;

    //弹簧上升持续的距离
    public float SpringForwardSpeed;
    //跑酷的死亡原因
    public EnumDataDef.DeadType DeadType;
    public int DashItemId;
    //特殊重力状态
    public float specialJumpGravity;
    //特殊重力小于0时，加速度
    public float specialFallGravity;
    //上升初速度
    public float specialJumpSpeed;
    //罩子
    [HideInInspector]
    public bool IsShield = false;
    public bool IsSpeed = false;

    public bool IsWin;
    public bool IsLose;
    /// <summary>
    /// GoalsCtn is used as a bit set: goal id 3 sets bit 3 (value 8) and GoalReachCheck tests that
    /// bit; ids 0 to 30 are the ones the &gt; 0 test can report.
    /// </summary>
    public void ReachGoal(int id)
    {
        GoalsCtn = GoalsCtn | (1 << id);
    }

    public bool GoalReachCheck(int id)
    {
       return (GoalsCtn & (1 << id)) > 0;
    }


    public int Atk;
    public float GetItemTime;
    /// <summary>
    /// 物品吃掉的声音序号
    /// </summary>
    public int ItemVoiceIndex;
    public float GetCoinTime;
    /// <summary>
    /// 吃金币的音效序号
    /// </summary>
    public int CoinVoiceIndex;

    public bool IsFirsWin;
    public int UsingSkillId;
    public int SpecStar_YellowStar;
    public int SpecStar_OrangeStar;
    public int SpecStar_BlueStar;
    public int SpecStar_Huluobo;
    public int SpecStar_Putao;
    public int SpecStar_Xiangjiao;
    public int SpecStar_Xiguapian;
    public int SpecStar_Yumi;
    public int SpecStar_Jinxing;
    public int SpecStar_Shuangjinxing;
    public int KillMasterNum;
    public int KillBossNum;
    public bool IsGameStartAnimPlay;
    /// <summary>
    /// Count the free uses RoleSkill has granted this run; Init resets both to 0.
    /// </summary>
    private int FreeRebornCount;
    private int FreeShieldCount;
    public EffectItem SnowEffectItem;

    //玩家获取的道具的数量 key ItemId value 个数
    public void AddProp(int itemId)
    {
        // GainPropCtn is created in Init, so Init must run first; a new id starts at 1 and each
        // repeat adds 1.
        if (GainPropCtn.ContainsKey(itemId))
        {
            GainPropCtn[itemId]++;
            return;
        }
        GainPropCtn.Add(itemId,1);
    }

    /// <summary>
    /// Distance is what remains from rolePosZ to the end point; a task message with the role's z
    /// truncated to int goes out each time it moves more than 0.9 from the last reported value.
    /// </summary>
    public void CalDistance(float rolePosZ)
    {
        Distance = CreateSectionManager.Instance.pEndPoint.z - rolePosZ;

        if (Misc.Abs(Distance - LastDistance) > 0.9)
        {
            LastDistance = Distance;
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Distance, (int)rolePosZ);
        }

        // The win triggers 4 units past the end point: with the end at z 500, EndDistance reaches
        // 0 when the role is at z 504. IsWin makes later calls return here, so the win and the
        // saves happen once.
        EndDistance = Distance + 4;

        if (EndDistance > 0 || IsWin)
        {
            return;
        }
        Instance.IsWin = true;
        RoleService.Instance.GetRunningRole().Win();

        // Run counters are copied into the task save; the TDTaskLagicSaveInfo then gets the total
        // of five fruit star kinds, one pass and the three-star flag, and calling CountStar for
        // that flag also stores the pass's best star count.
        TaskLogic taskLogic = new TaskLogic();
        TaskLagicSaveInfo saveInfo = new TaskLagicSaveInfo();
        saveInfo.pEndPoint = (int)CreateSectionManager.Instance.pEndPoint.z;
        saveInfo.KillMasterNum = KillMasterNum;
        saveInfo.SingleJumprNum = SingleJumprNum;
        saveInfo.MultJumprNum = MultJumprNum;
        saveInfo.MagnetUseNum = MagnetUseNum;
        saveInfo.HugeUseNum = HugeUseNum;
        saveInfo.FlyUseNum = FlyUseNum;
        saveInfo.KillObstacle = KillObstacle;
        saveInfo.BoundCount = BoundCount;
        saveInfo.GoldStarNum = GoldStarNum;
        saveInfo.SilverStarNum = SilverStarNum;
        saveInfo.CopperStarNum = CopperStarNum;
        taskLogic.LogicSaveAction(saveInfo);

        TDTaskLogic tdTaskLogic = new TDTaskLogic();
        TDTaskLagicSaveInfo tdSaveInfo = new TDTaskLagicSaveInfo();
        tdSaveInfo.m_CollectFruitNum = SpecStar_Huluobo + SpecStar_Putao + SpecStar_Xiangjiao + SpecStar_Xiguapian + SpecStar_Yumi;
        tdSaveInfo.m_FiveStarTaskNum = 0;
        tdSaveInfo.m_KillMonsterNum = KillMasterNum;
        tdSaveInfo.m_LoginReward = 0;
        tdSaveInfo.m_PassNum = 1;
        int curPass = DataCenter.Instance.PassData.curGamePass;
        // The three-star flag is set when CountStar returns 3, the most a pass gives.
        tdSaveInfo.m_ThreeStarPassNum = CountStar(ConfigDataT<PassData>.dataMap[curPass].missionID, ConfigDataT<PassData>.dataMap[curPass].missionValue) >= 3 ? 1 : 0;
        tdSaveInfo.m_UpgradeEquipmentNum = 0;
        tdSaveInfo.m_UpgradeRoleNum = 0;
        tdTaskLogic.LogicSaveAction(tdSaveInfo, DataCenter.Instance.PlayerData.TDShowTaskID);
        IsWin = true;
    }

    //统计本关完成的目标数，并记录最好成绩
    public int CountStar(List<int> missionID, List<int> missionValue)
    {
        // missionID and missionValue are read pairwise, so missionValue needs at least as many
        // entries. PassInfo for the current pass is overwritten and saved when the new count
        // equals or beats it, so 2 stars against a stored 3 leaves 3.
        int starCount = 0;
        for (int i = 0; i < missionID.Count; i++)
        {
            if (PassMissionCompleted(missionID[i], missionValue[i]))
            {
                starCount++;
            }
        }

        int curPass = DataCenter.Instance.PassData.curGamePass;
        if (DataCenter.Instance.PassData.PassInfo[curPass] <= starCount)
        {
            DataCenter.Instance.PassData.PassInfo[curPass] = starCount;
            DataCenter.Instance.PassData.SaveConfigData();
        }
        return starCount;
    }

    /// <summary>
    /// Maps a mission id to the run counter it compares with value using &gt;=; ids outside 1 to 9
    /// count as not completed.
    /// </summary>
    public bool PassMissionCompleted(int id, int value)
    {
        switch (id)
        {
            case 1:
                return KillMasterNum >= value;
            case 2:
                return CurScore >= value;
            case 3:
                return SpecStar_Huluobo >= value;
            case 4:
                return SpecStar_Putao >= value;
            case 5:
                return SpecStar_Xiangjiao >= value;
            case 6:
                return SpecStar_Xiguapian >= value;
            case 7:
                return SpecStar_Yumi >= value;
            case 8:
                return SpecStar_Jinxing >= value;
            case 9:
                return KillBossNum >= value;
            default:
                return false;
        }
    }

    /// <summary>
    /// The current role's configured skill decides the result. Skills 9201 and 9301 each have a
    /// separate counter capped by that skill's config value, so with value 2 the first two calls
    /// return true and the third false; any other skill returns false.
    /// </summary>
    public bool RoleSkill(int skillID)
    {
        int curSkillId = ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillID;

        switch (curSkillId)
        {
            case 9201:
                if (FreeRebornCount < ConfigDataT<TDRoleSkill>.dataMap[curSkillId].value)
                {
                    FreeRebornCount++;
                    return true;
                }
                break;
            case 9301:
                if (FreeShieldCount < ConfigDataT<TDRoleSkill>.dataMap[curSkillId].value)
                {
                    FreeShieldCount++;
                    return true;
                }
                break;
        }
        return false;
    }
}
