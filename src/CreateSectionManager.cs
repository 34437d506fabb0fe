/*
 * Builds and maintains the main game-space track as a finite chain of SectionObjects taken from
 * the level's section ID list. CreateGameScene picks the level from the current pass in endless
 * mode, builds the background and environment, parses the end point and places up to two sections
 * starting at the origin. Each section reports enter and leave events through ISectionNotify:
 * entering appends the next unused ID at the previous section's leave position, and leaving
 * recycles the oldest section. HideSectionRoad and ResetSection hide and restore the background
 * and sections, and ExitGameScene releases everything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CreateSectionManager : SystemBase, ISectionNotify
{
    private const string SECTION_DEFINE = "GameSpace";

    private static object mLock = new object();
    private static CreateSectionManager mInstance = null;

    /// <summary>
    /// Assigned only in the endless branch of CreateGameScene; other modes reuse its prior value,
    /// which starts at 0.
    /// </summary>
    private int mLevelID = 0;                        // 当前关卡ID
    /// <summary>
    /// Next ID to load from mSectionIDList, also stored as that section's id.
    /// </summary>
    private int mSectionIndex = 0;
    private List<string> mSectionIDList = new List<string>();
    private List<SectionObject> mSectionList = new List<SectionObject>();
    private SectionObject mCurrentSection = null;
    private uint mCurrentSectionId = 0;
    private Vector3 mBattleSpaceResetPoint = Vector3.zero;
    private Vector3 mEndPoint = Vector3.zero;
    private GameBackgroundControl mBackgroundControl = null;

    public CreateSectionManager()
    {
    }

    public static CreateSectionManager Instance
    {
        get
        {
            if (CreateSectionManager.mInstance == null)
            {
                lock (CreateSectionManager.mLock)
                {
                    if (CreateSectionManager.mInstance == null)
                    {
                        CreateSectionManager.mInstance = new CreateSectionManager();
                    }
                }
            }
            return CreateSectionManager.mInstance;
        }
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
        base.OnSystemUpdate(deltaTime);

        // Only the current section is updated; every section in the list gets LateUpdate in
        // OnSystemLateUpdate.
        if (mCurrentSection != null)
            mCurrentSection.Update(deltaTime);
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

    public void CreateGameScene()
    {
        mSectionIndex = 0;
        // 初始化背景控制类
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();

        // Endless mode takes the map id from the PassData entry for the current pass; for example
        // pass 4 uses dataMap[4].MapId.
        if (DataCenter.Instance.PlayerData.curGameMode == GameModeType.GAME_ENDLESS)
        {
            mLevelID = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].MapId;
            mSectionIDList = LevelConfig.Instance.GetSectionIDList(mLevelID);
         }

        mSectionIDList = LevelConfig.Instance.GetSectionIDList(mLevelID);
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(mLevelID));
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(mLevelID));

        // The end point is three '*'-separated numbers parsed with invariant culture, for example
        // "0*0*250" becomes (0, 0, 250).
        string[] endPos = LevelConfig.Instance.GetNote(mLevelID).Split('*');

        mEndPoint = new Vector3(float.Parse(endPos[0], CultureInfo.InvariantCulture), float.Parse(endPos[1], CultureInfo.InvariantCulture), float.Parse(endPos[2], CultureInfo.InvariantCulture));



        // Two sections are placed now, or just one when the level has a single ID.
        int count = Mathf.Min(2, mSectionIDList.Count);             // 根据配置中存储的数目进行加载

        for (int i = 0; i < count; i++)
        {
            SectionObject so = CreateSection(mSectionIDList[i], mSectionIndex);
            if (so == null)
                continue;

            if (mSectionList.Count > 0)
            {
                so.SetPosition(mSectionList[i - 1].pLeavePosition);            // 设置第一个Section的位置,并且刷新节点对象的位置信息
            }
            else
            {
                so.SetPosition(Vector3.zero);             // 设置第一个Section的位置,并且刷新节点对象的位置信息
            }
            mSectionList.Add(so);
            mSectionIndex++;
        }
        // Requires at least one section to have been created; otherwise the [0] index throws.
        mCurrentSection = mSectionList[0];
    }

    private SectionObject CreateSection(string ID,int sectionIndex)
    {
        SectionObject so = SectionObject.CreateSectionObject(ID, SECTION_DEFINE, sectionIndex);
        if (so == null)
            return null;

        // Listener registration routes this section's enter and leave events to onEnterSection and
        // onLeaveSection.
        so.RegisterNotify(this);
        return so;
    }

    /// <summary>
    /// 创建下轮Section
    /// </summary>
    public void CreateNextSection()
    {
        // The track does not loop: once every ID is used, enter events add nothing more.
        if (mSectionIndex >= mSectionIDList.Count)
            return;

        SectionObject so = CreateSection(mSectionIDList[this.mSectionIndex],mSectionIndex);
        if (so == null)
        {
            // Skipping a failed ID lets the next enter event move on to the following one.
            mSectionIndex++;
            return;
        }
        // The new section starts where the current last section ends.
        SectionObject last = mSectionList[mSectionList.Count - 1];

        // 根据前一个Section的位置设置
        so.SetPosition(last.pLeavePosition);

        mSectionList.Add(so);

        mSectionIndex++;
    }

    /// <summary>
    /// 回收上个Section片
    /// </summary>
    protected void RecyclePreSection()
    {
        // Recycles the oldest section whenever any exists, including the last one left.
        if (mSectionList.Count == 0)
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

        // Returns the section's content and transform to the pool, then unlinks the first matching
        // entry.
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
        // Linear search by id; returns null when absent, which leaves mCurrentSection null.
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
        // The MAX_REBORN_POSITION sentinel is returned as is without a running role; otherwise the
        // reborn point with the smallest squared distance to the role wins and is raised 2 on y.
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
        if (mBackgroundControl != null)
            mBackgroundControl.Destroy();

        // Destroy on each SectionObject recycles its Section, which is then despawned, before the
        // list is cleared.
        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].Destroy();
            SpawnManager.Instance.DespawnItem(mSectionList[i].pSection.transform);
        }
        mSectionList.Clear();
        mSectionIDList.Clear();
        // The next run starts at the track's start, not at the last portal taken.
        mBattleSpaceResetPoint = Vector3.zero;
    }

    /// <summary>
    /// 隐藏关之间的道路和背景
    /// </summary>
    public void HideSectionRoad()
    {
        if (mBackgroundControl != null)
            mBackgroundControl.Destroy();

        // Sections are hidden rather than recycled, so ResetSection can show the same sections
        // again.
        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].Hide();
        }
    }

    /// <summary>
    /// 隐藏的道路还原
    /// </summary>
    public void ResetSection()
    {
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(mLevelID));
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(mLevelID));
        // Shows the sections that HideSectionRoad hid, after the background and environment for
        // mLevelID are rebuilt.
        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].Show();
        }
    }

    /// <summary>
    /// 进入Section的事件
    /// </summary>
    /// <param name="sectionId"></param>
    public void onEnterSection(uint sectionId)
    {
        // Marks the entered section as current and extends the track by one ID.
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
        // A leave event removes the list head, the oldest section.
        RecyclePreSection();
    }
}
