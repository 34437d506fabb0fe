/*
 * Builds and maintains the lottery-space track as a sliding window of SectionObjects placed end to
 * end, and on boss levels schedules a boss to spawn. CreateGameScene sets the boss state in
 * PlayerData, builds the background and environment, parses the end point and places up to two
 * sections. It must run before the enter and leave callbacks, which expect a non-empty list. Each
 * SectionObject reports back through ISectionNotify: entering one appends the next section at the
 * last section's leave position, and leaving one recycles the head of the list. The stored boss
 * state also decides whether section IDs wrap around, and ExitGameScene tears everything down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CreateLotterySpaceManager : SystemBase, ISectionNotify
{
    private const string SECTION_DEFINE = "LotterySpace";
    private const string BOSS_TAG = "Boss";

    /// <summary>
    /// Guards the double-checked creation in Instance; the outer null test skips the lock once the
    /// instance exists.
    /// </summary>
    private static object mLock = new object();
    private static CreateLotterySpaceManager mInstance = null;

    public static Vector3 LOTTERY_START_POS = new Vector3(1000, 0, 0);
    public static Vector3 LOTTERY_BOSS_START_POS = new Vector3(0, 0, 0);
    private BossManager mBossManager;
    private Timer mCreateBossTimer;
    public int BossId;
    private int mLevelID = 0;                        // 当前关卡ID
    /// <summary>
    /// Index into mSectionIDList of the next section to create; it also becomes that section's id,
    /// because SetSection stores the index as mSectionId.
    /// </summary>
    private int mSectionIndex = 0;
    private List<string> mSectionIDList = new List<string>();
    private List<SectionObject> mSectionList = new List<SectionObject>();
    /// <summary>
    /// Read by IsSectionEnterCollider and IsSectionLeaveCollider by reference lookup, and emptied
    /// by ExitGameScene.
    /// </summary>
    private List<Transform> mEnterCollderList = new List<Transform>();
    private List<Transform> mLeaveColliderList = new List<Transform>();
    /// <summary>
    /// Set from the id passed to onEnterSection; GetSectionObject yields null when no section has
    /// that id, and OnSystemUpdate tolerates null.
    /// </summary>
    private SectionObject mCurrentSection = null;
    private uint mCurrentSectionId = 0;
    private Vector3 mBattleSpaceResetPoint = Vector3.zero;
    private Vector3 mEndPoint = Vector3.zero;
    private GameBackgroundControl mBackgroundControl = null;

    public CreateLotterySpaceManager()
	{
	}

	public static CreateLotterySpaceManager Instance
	{
		get
		{
			if (CreateLotterySpaceManager.mInstance == null)
			{
				lock (CreateLotterySpaceManager.mLock)
				{
                    if (CreateLotterySpaceManager.mInstance == null)
					{
                        CreateLotterySpaceManager.mInstance = new CreateLotterySpaceManager();
					}
				}
			}
			return CreateLotterySpaceManager.mInstance;
		}
	}

    /// <summary>
    /// 跳关调试的时候使用 
    /// </summary>
    public int pLevelID
    {
       // Must be set before CreateGameScene, which uses mLevelID for the boss-level check and for
       // every level config lookup.
       get { return mLevelID; } 
       set { mLevelID = value; } 
    }

	public List<SectionObject> pSectionList
	{
		get { return mSectionList; }
	}
	public SectionObject pCurrentSection
	{
		get { return mCurrentSection; }
	}
	public uint pCurrentSectionId
	{
		get { return mCurrentSectionId; }
	}
	public Vector3 pBattleSpaceResetPoint
	{
		get { return mBattleSpaceResetPoint; }
		set { mBattleSpaceResetPoint = value; }
	}
	public Vector3 pEndPoint
	{
		get { return mEndPoint; }
	}

    // 更新
    protected override void OnSystemUpdate(float deltaTime)
    {
        // Only the current section gets Update here, while every section in the list gets
        // LateUpdate in OnSystemLateUpdate.
        base.OnSystemUpdate(deltaTime);
        if (mCurrentSection != null)
            mCurrentSection.Update(deltaTime);
        // The boss timer is advanced only from this system's update, so a boss scheduled by
        // CreateBoss waits on this system running.
        if (mCreateBossTimer != null)
            mCreateBossTimer.Update(deltaTime);
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);

        if (mBackgroundControl != null)
            mBackgroundControl.LateUpdate(deltaTime);

        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].LateUpdate(deltaTime);
        }
    }

    public void CreateBoss(int bossId)
    {
        // Carries the boss id to BossComing, which reads it back under the same BOSS_TAG key.
        ParamTable paramTable = new ParamTable();
        paramTable.SetInt32(BOSS_TAG, bossId);
        // The delay handed to Timer is 1 at guide step 2, otherwise twice the current frame's
        // Time.deltaTime; each call replaces mCreateBossTimer, so only the latest scheduled boss
        // is advanced.
        if(DataCenter.Instance.PlayerData.TDGuideStep == 2)
            mCreateBossTimer = Timer.CreateTimer(1, BossComing, paramTable);
        else
            mCreateBossTimer = Timer.CreateTimer(UnityEngine.Time.deltaTime * 2, BossComing, paramTable);
    }

    /// <summary>
    /// Runs when the timer fires: stores the id in BossId, shows the boss-appear info, then builds
    /// a fresh BossManager and spawns the boss, replacing any earlier mBossManager.
    /// </summary>
    void BossComing(ParamTable table)
    {
        int bossId = table.GetInt32(BOSS_TAG);
        BossId = bossId;
        DLPropTotalInfo curTotalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.BossAppear, BossId, 0, 0, 0);
        MonoSingleton<PropManager>.Instance.PropDetailItem(curTotalInfo);
        mBossManager = new BossManager();
        mBossManager.Init();
        mBossManager.CreateBoss(bossId);
    }

    public void CreateGameScene()
    {
        // Resets the index so IDs are read from the start of the new level's list.
        mSectionIndex = 0;
        // Six endless level types count as boss levels; for them the boss id comes from the
        // current pass's PassData entry, a boss is scheduled and the id is appended to
        // PlayerData.BossData.
        if (mLevelID.Equals((int)EndLessLevelType.SeaInBossLevel) || mLevelID.Equals((int)EndLessLevelType.GrassInBossLevel)
            || mLevelID.Equals((int)EndLessLevelType.StoneInBossLevel) || mLevelID.Equals((int)EndLessLevelType.LeanInBossLevel)
            || mLevelID.Equals((int)EndLessLevelType.CandyInBossLevel) || mLevelID.Equals((int)EndLessLevelType.DreamInBossLevel))
        {
            DataCenter.Instance.PlayerData.GameBattleBossSpaceState = (int)BossTypeValue.IsBoss;
            CreateBoss(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossID);
            DataCenter.Instance.PlayerData.BossData.Add(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossID);
        }
        else
        {
            DataCenter.Instance.PlayerData.GameBattleBossSpaceState = (int)BossTypeValue.IsNormalLevel;
            // On normal levels passes 3, 6, 9 and so on remove any snow effect held in GameData;
            // for example pass 6 gives 6 % 3 == 0 and clears it, while pass 7 does not.
            if (DataCenter.Instance.PassData.curGamePass >= 3 && DataCenter.Instance.PassData.curGamePass % 3 == 0)
            {
                if (GameData.Instance.SnowEffectItem != null)
                {
                    SpawnManager.Instance.DespawnEffect(GameData.Instance.SnowEffectItem.transform);
                    GameData.Instance.SnowEffectItem = null;
                }
            }
        }
        // 初始化背景控制类
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();

        mSectionIDList = LevelConfig.Instance.GetSectionIDList(mLevelID);
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(mLevelID));
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(mLevelID));

        // The level note holds the end point as three '*'-separated numbers, for example "0*0*250"
        // gives (0, 0, 250); fewer than three parts throws IndexOutOfRangeException and a
        // non-numeric part throws FormatException.
        string[] endPos = LevelConfig.Instance.GetNote(mLevelID).Split('*');

        // Invariant culture keeps '.' as the decimal separator regardless of the device locale.
        mEndPoint = new Vector3(float.Parse(endPos[0], CultureInfo.InvariantCulture), float.Parse(endPos[1], CultureInfo.InvariantCulture), float.Parse(endPos[2], CultureInfo.InvariantCulture));



        // At most two sections are built up front; the rest come one at a time from
        // CreateNextSection as the role enters sections.
        int count = Mathf.Min(2, mSectionIDList.Count);             // 根据配置中存储的数目进行加载

        for (int i = 0; i < count; i++)
        {
            // mSectionIndex grows only when creation succeeds, so a failed ID is skipped without
            // consuming an index.
            SectionObject so = CreateSection(mSectionIDList[i], mSectionIndex);
            if (so == null)
                continue;

            if (mSectionList.Count > 0)
            {
                so.SetPosition(mSectionList[i - 1].pLeavePosition);            // 设置第一个Section的位置,并且刷新节点对象的位置信息
            }
            else
            {
                // The first section's start is placed at the origin in boss levels and at (1000,
                // 0, 0) otherwise; the second is chained to the first one's leave position.
                if(DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals((int)BossTypeValue.IsBoss))
                    so.SetPosition(Vector3.zero + CreateLotterySpaceManager.LOTTERY_BOSS_START_POS);            
                else
                    so.SetPosition(Vector3.zero + CreateLotterySpaceManager.LOTTERY_START_POS);             
            }
            mSectionList.Add(so);
            mSectionIndex++;
        }
        // Expects at least one section to have been created; with an empty list the [0] index
        // throws ArgumentOutOfRangeException.
        mCurrentSection = mSectionList[0];
    }

    /// <summary>
    /// Registers this manager as listener so the new section's enter and leave events reach
    /// onEnterSection and onLeaveSection; returns null when SectionObject creation fails.
    /// </summary>
    private SectionObject CreateSection(string ID,int sectionIndex)
    {
        SectionObject so = SectionObject.CreateSectionObject(ID, SECTION_DEFINE, sectionIndex);
        if (so == null)
            return null;
        so.RegisterNotify(this);
        return so;
    }

    public bool IsSectionEnterCollider(Transform trans)
    {
        if (mEnterCollderList.IndexOf(trans) >= 0)
            return true;
        return false;
    }

    public bool IsSectionLeaveCollider(Transform trans)
    {
        if (mLeaveColliderList.IndexOf(trans) >= 0)
            return true;
        return false;
    }

    /// <summary>
    /// 创建下轮Section
    /// </summary>
    public void CreateNextSection()
    {
        // In boss levels the IDs loop: once the index reaches Count - 1 it wraps to 1, so with
        // five IDs the order after the first two is 2, 3, 1, 2, 3, and indexes 0 and 4 are not
        // reused. Normal levels stop once every ID has been used.
        if (DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals((int)BossTypeValue.IsBoss))
        {
            if (mSectionIndex >= mSectionIDList.Count - 1)
                mSectionIndex = 1;
        }
        else
        {
            if (mSectionIndex >= mSectionIDList.Count)
                return;
        }
        // Because the index doubles as the section id, ids repeat after a wrap in boss levels, and
        // GetSectionObject then returns the first list entry with that id.
        SectionObject so = CreateSection(mSectionIDList[this.mSectionIndex],mSectionIndex);
        if (so == null)
        {
            // A failed creation still advances the index so the next enter event tries the
            // following ID.
            mSectionIndex++;
            return;
        }
        // Relies on the list holding at least one section, which CreateGameScene provides.
        SectionObject last = mSectionList[mSectionList.Count - 1];

        // 根据前一个Section的位置设置
        so.SetPosition(last.pLeavePosition);

        /// 仅在boss关卡存在
        if (DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals((int)BossTypeValue.IsBoss))
        {
            if (!mSectionList.Contains(so))
                mSectionList.Add(so);
        }
        else
        {
            mSectionList.Add(so);
        }
        mSectionIndex++;
    }

    /// <summary>
    /// 回收上个Section片
    /// </summary>
    public void RecyclePreSection()
    {
        // The head is recycled only when a successor exists, so a leave event with a single
        // section left does nothing.
        if (mSectionList.Count < 2)
            return;
        RecycleSection(mSectionList[0]);
    }

    /// <summary>
    /// 回收场景片
    /// </summary>
    /// <param name="so">场景结点对象</param>
    public void RecycleSection(SectionObject so)
    {
        if (so == null)
            return;

        // Recycles the Section content, destroys the wrapper and returns the section's transform
        // to the spawn pool before unlinking it; the loop removes only the first matching entry.
        so.pSection.Recycle();
        so.Destroy();
        SpawnManager.Instance.DespawnItem(so.pSection.transform);
        for (int i = 0; i < mSectionList.Count; i++)
        {
            if (mSectionList[i] == so)
            {
                mSectionList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Section 对象
    /// </summary>
    public SectionObject GetSectionObject(uint id)
    {
        // Linear search by id; returns null when none matches.
        for (int i = 0; i < mSectionList.Count; i++)
        {
            if (mSectionList[i].pSectionId == id)
            {
                return mSectionList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获得Section中距离最近的重生点的位置
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public Vector3 GetNearestSafeRebornPointPos(Transform role)
    {
        // Without a running role the MAX_REBORN_POSITION sentinel comes back unraised; otherwise
        // squared distances from the role to each section's nearest reborn point are compared and
        // the closest wins, lifted 2 on y. For example, with the role at (0,0,10) and candidates
        // (0,0,5) and (0,0,30), 25 < 400 gives (0,2,5); with an empty list the sentinel is
        // returned with y + 2.
        Vector3 nearestPos = Section.MAX_REBORN_POSITION;
        Role r = RoleService.Instance.GetRunningRole();
        if (null == r)
            return nearestPos;

        float minDis = Single.MaxValue;
        for (int i = 0; i < mSectionList.Count; i++)
        {
            Vector3 pos = mSectionList[i].pSection.GetNearestRebornPosition();
            float d = (r.GetPos() - pos).sqrMagnitude;
            if (d < minDis)
            {
                minDis = d;
                nearestPos = pos;
            }
        }
        nearestPos.y += 2;
        return nearestPos;
    }

    /// <summary>
    /// 获得最近的安全重生的Section
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public Section GetNearestSafeRebornSection(Transform role)
    {
        return null;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGameScene()
    {
        mEnterCollderList.Clear();
        mLeaveColliderList.Clear();


        if (mBackgroundControl != null)
            mBackgroundControl.Destroy();



        // RecycleSection removes the head on each pass, so this loop ends once every section is
        // recycled, leaving the later Clear an empty list.
        while (mSectionList.Count > 0)
            RecycleSection(mSectionList[0]);
        mCurrentSection = null;
        mSectionList.Clear();
        mSectionIDList.Clear();
    }

    /// <summary>
    /// 隐藏关之间的道路和背景
    /// </summary>
    public void HideSectionRoad()
    {
        // Only the background is destroyed here; the sections stay as they are.
        if (mBackgroundControl != null)
            mBackgroundControl.Destroy();
    }

    /// <summary>
    /// 隐藏的道路还原
    /// </summary>
    public void ResetSection()
    {
        // Rebuilds the background and environment from the level config for mLevelID, undoing
        // HideSectionRoad; sections are not touched.
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(mLevelID));
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(mLevelID));
    }

    /// <summary>
    /// 进入Section的事件
    /// </summary>
    /// <param name="sectionId"></param>
    public void onEnterSection(uint sectionId)
    {
        // Called by a SectionObject when the role reaches its enter z: it becomes current and one
        // section is appended, keeping the track one section ahead.
        mCurrentSectionId = sectionId;
        mCurrentSection = GetSectionObject(mCurrentSectionId);
        CreateNextSection();
    }
    /// <summary>
    /// 离开Section的事件
    /// </summary>
    /// <param name="sectionId"></param>
    public void onLeaveSection(uint sectionId)
    {
        // Called once the role is 20 units past a section's leave z; it drops the list head, the
        // oldest section, which need not be the one with sectionId.
        RecyclePreSection();
    }
}
