/*
 * Builds an endless run by chaining randomly chosen sections end to end. OnSystemInit draws an
 * EndlessModeData set; CreateGameScene then sets up background and sky box, queues a first batch
 * of section IDs and places a random start section at the origin. The manager registers itself for
 * ISectionNotify callbacks on each section it creates: onEnterSection builds the next section at
 * the last one's leave point, topping up the ID queue with batches that end in a boss section, and
 * onLeaveSection recycles the oldest. World positions of created sections are remembered by
 * section name in mRecordSectionPosList.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CreateEndlessSectionManager : SystemBase, ISectionNotify
{
    private const int MAX_RANDOM_SECTION_COUNT = 10;
    private const string SECTION_OBJECT_PATH = @"Prefabs/Section";
    private const string SECTION_DEFINE = "EndlessSpace";

    #region Member

    /// <summary>
    /// Current random mode settings: start, normal and boss section pools, batch length and sky
    /// box. GetRandomSection replaces it when it rerolls.
    /// </summary>
    private EndlessModeData mEndlessModeData;

    public EndlessModeData pEndlessModeData
    {
        get { return mEndlessModeData; }
    }

    /// <summary>
    /// Index into mSectionIDList of the newest section; the start section counts as 0 even though
    /// its ID comes from the start group.
    /// </summary>
    private int mSectionIndex = 0;

    public int pSectionIndex
    {
        get { return mSectionIndex; }
    }

    /// <summary>
    /// Section last entered, set by onEnterSection; null if that ID is not in mSectionList.
    /// </summary>
    private SectionObject mCurrentSection = null;

    public SectionObject pCurrentSection
    {
        get { return mCurrentSection; }
    }

    private GameBackgroundControl mBackgroundControl = null;

    List<string> mSectionIDList = new List<string>();

    List<SectionObject> mSectionList = new List<SectionObject>();
    public List<SectionObject> pSectionList
    {
        get { return mSectionList; }
    }
    List<Transform> mEnterCollderList = new List<Transform>();

    List<Transform> mLeaveColliderList = new List<Transform>();

    /// <summary>
    /// Last world position of each section root, keyed by section name; CreateSection can restore
    /// it when asked to use recorded positions.
    /// </summary>
    Dictionary<string, Vector3> mRecordSectionPosList = new Dictionary<string, Vector3>();

    /// <summary>
    /// Set from outside this manager and reset to zero by ExitGameScene.
    /// </summary>
    Vector3 mBattleSpaceResetPoint = Vector3.zero;
    public Vector3 pBattleSpaceResetPoint
    {
        get { return mBattleSpaceResetPoint; }
        set { mBattleSpaceResetPoint = value; }
    }

    #endregion

    #region Instance

    private static object mLock = new object();
    private static CreateEndlessSectionManager mInstance = null;

    public static CreateEndlessSectionManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CreateEndlessSectionManager();
                }
                return mInstance;
            }
        }
    }

    #endregion

    #region Interface Implements

    /// <summary>
    /// Draws the first mode data at system start, so CreateGameScene has data to work with.
    /// </summary>
    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        GetEndlessData();
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        if (mBackgroundControl != null)
        {
            mBackgroundControl.LateUpdate(deltaTime);
        }
        // Each live section gets its own late update after the background.
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            mSectionList[i].LateUpdate(deltaTime);
        }
    }

    #endregion

    protected void GetEndlessData()
    {
        mEndlessModeData = EndlessModeData.RandomData();
    }

    protected string GetRandomSectionId()
    {
        // Picks one ID from the normal section pool of the current mode data.
        return mEndlessModeData.count[RandomHelper.GetRandom(mEndlessModeData.count.Count)];
    }

    protected string[] GetRandomSectionIdArray()
    {
        return GetRandomSection();
    }

    protected string GetRandomStartId()
    {
        int index = RandomHelper.GetRandom(mEndlessModeData.startGroup.Count);

        return mEndlessModeData.startGroup[index].ToString();
    }

    /// <summary>
    /// Builds one batch of randomnumber + 1 IDs: random normal sections followed by one boss
    /// section. When the index has passed randomnumber the mode data is redrawn first, so later
    /// batches may follow different settings. Example: randomnumber 4 yields four normal IDs in
    /// slots 0 to 3 and a boss ID in slot 4.
    /// </summary>
    protected string[] GetRandomSection()
    {
        if (mSectionIndex > mEndlessModeData.randomnumber)
        {
            GetEndlessData();
        }

        int batchSize = mEndlessModeData.randomnumber + 1;
        string[] sectionIds = new string[batchSize];

        for (int i = 0; i < batchSize - 1; i ++)
        {
            sectionIds[i] = GetRandomSectionId();
        }
        // Unity's integer Random.Range excludes its upper bound, so any boss group entry can be
        // chosen.
        sectionIds[batchSize - 1] = mEndlessModeData.bossGroup[Random.Range(0, mEndlessModeData.bossGroup.Count)].ToString();

        return sectionIds;
    }

    /// <summary>
    /// Appends a whole batch once the index reaches the end of the queued IDs; with five queued,
    /// index 5 triggers the append before it is read.
    /// </summary>
    protected void CheckSectionIDList()
    {
        if (mSectionIndex >= mSectionIDList.Count)
        {
            mSectionIDList.AddRange(GetRandomSectionIdArray());
        }
    }

    /// <summary>
    /// Needs mode data from OnSystemInit; without it an error is logged and nothing is built.
    /// </summary>
    public void CreateGameScene()
    {
        mSectionIndex = 0;

        if (null == mEndlessModeData)
        {
            Logger.Error("Missing Endless Mode Data");
            return;
        }

        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        EnvironmentManager.Instance.CreateEnvironment(mEndlessModeData.skyBox);

        mSectionIDList.AddRange(GetRandomSection());

        // The start section is drawn from the start group rather than from the queued IDs and
        // stays at index 0.
        SectionObject section = CreateSection(GetRandomStartId(), false, mSectionIndex);
        
        mCurrentSection = section;
		// Its position before the move is recorded under its name; then the section is placed at
		// the origin.
		if (mRecordSectionPosList.ContainsKey(section.pSection.pSectionName))
		{
			mRecordSectionPosList[section.pSection.pSectionName] = section.pSection.transform.position;
		}
		else
		{
			mRecordSectionPosList.Add(section.pSection.pSectionName, section.pSection.transform.position);
		}
		
        section.SetPosition(Vector3.zero);
        mSectionList.Add(section);
    }
    /// <summary>
    /// Creates a section object for the given index and registers this manager for its enter and
    /// leave callbacks. When useRecordPos is set and the name has a recorded position, that
    /// position is restored. Returns null when creation fails.
    /// </summary>
    private SectionObject CreateSection(string ID, bool useRecordPos, int sectionIndex)
    {
		SectionObject section = SectionObject.CreateSectionObject(ID, SECTION_DEFINE, sectionIndex);
		if (null == section)
		{
			return null;
		}
		if (useRecordPos && mRecordSectionPosList.ContainsKey(section.pSection.pSectionName))
		{
			section.pSection.transform.position = mRecordSectionPosList[section.pSection.pSectionName];
		}
		section.RegisterNotify(this);
		
        return section;
    }
    public bool IsSectionEnterCollider(Transform trans)
    {
        if (mEnterCollderList.IndexOf(trans) >= 0)
        {
            return true;
        }
        return false;
    }
    public bool IsSectionLeaveCollider(Transform trans)
    {
        if (mLeaveColliderList.IndexOf(trans) >= 0)
        {
            return true;
        }
        return false;
    }
    public void CreateNextSection()
    {
        // The index advances before the queue is topped up, so the read below finds an ID once a
        // batch has been appended.
        mSectionIndex ++;
        CheckSectionIDList();

        SectionObject section = CreateSection(mSectionIDList[mSectionIndex], false, mSectionIndex);
        // On failure the index has already advanced, so the ID at this index is skipped.
        if (section == null)
            return;
        SectionObject preSection = mSectionList[mSectionList.Count - 1];
        // The section root goes to the previous section's end marker, then SetPosition places the
        // object at the previous object's leave position.
        section.pSection.transform.position = preSection.pSection.mEndPosition.position;
        section.SetPosition(preSection.pLeavePosition);
		// Records where the section root ended up, overwriting any earlier entry with the same
		// name.
		if (mRecordSectionPosList.ContainsKey(section.pSection.pSectionName))
		{
			mRecordSectionPosList[section.pSection.pSectionName] = section.pSection.transform.position;
		}
		else
		{
			mRecordSectionPosList.Add(section.pSection.pSectionName, section.pSection.transform.position);
		}
        mSectionList.Add(section);
    }
    /// <summary>
    /// Keeps at least one section; otherwise recycles and despawns the oldest one and drops it from
    /// the list.
    /// </summary>
    public void RecyclePreSection()
    {
        if (mSectionList.Count < 2)
        {
            return;
        }
        mSectionList[0].pSection.Recycle();
        SpawnManager.Instance.DespawnItem(mSectionList[0].pSection.transform);
        mSectionList.RemoveAt(0);
    }

    /// <summary>
    /// Distance is measured from the running role returned by RoleService. Each section offers its
    /// nearest reborn point and the closest by squared distance wins. A section with no point
    /// returns MAX_REBORN_POSITION, whose squared distance overflows to infinity and so never beats
    /// float.MaxValue; with no running role or no candidate the sentinel is returned.
    /// </summary>
    public Vector3 GetNearestSafeRebornPointPos(Transform role)
    {
        Vector3 pos = Section.MAX_REBORN_POSITION;

        Role r = RoleService.Instance.GetRunningRole();
        if (null == r)
        {
            return pos;
        }
        float minLen = float.MaxValue;
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            Vector3 p = mSectionList[i].pSection.GetNearestRebornPosition();
            float len = (r.GetPos() - p).sqrMagnitude;
            if ( len < minLen)
            {
                minLen = len;
                pos = p;
            }
        }
        return pos;
    }

    public void ExitGameScene()
    {
        mEnterCollderList.Clear();
        mLeaveColliderList.Clear();
        if (mBackgroundControl != null)
        {
            mBackgroundControl.Destroy();
        }
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            mSectionList[i].pSection.Recycle();
            SpawnManager.Instance.DespawnItem(mSectionList[i].pSection.transform);
        }
        mSectionList.Clear();
        mSectionIDList.Clear();
        // The next run starts at the track's start, not at the last portal taken.
        mBattleSpaceResetPoint = Vector3.zero;
    }

	/// <summary>
	/// Hides the track without destroying it: collider lists are cleared and the background
	/// destroyed, while the sections stay in mSectionList for ResetSection to show again.
	/// </summary>
	public void HideSectionRoad()
	{
		mEnterCollderList.Clear();
		mLeaveColliderList.Clear();
		if (mBackgroundControl != null)
		{
			mBackgroundControl.Destroy();
		}
		for (int i = 0; i < mSectionList.Count; ++i)
		{
			mSectionList[i].Hide();
		}
	}

    /// <summary>
    /// Pairs with HideSectionRoad: rebuilds background and sky box from the current mode data and
    /// shows every kept section.
    /// </summary>
    public void ResetSection()
    {
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        EnvironmentManager.Instance.CreateEnvironment(mEndlessModeData.skyBox);
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            mSectionList[i].Show();
        }
    }

    /// <summary>
    /// Linear search by section ID; null when no live section matches.
    /// </summary>
    public SectionObject GetSectionObject(uint id)
    {
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            if (mSectionList[i].pSectionId == id)
            {
                return mSectionList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Entering a section makes it current and builds the next one, so the track stays one section
    /// ahead.
    /// </summary>
    public void onEnterSection(uint sectionId)
    {
        mCurrentSection = GetSectionObject(sectionId);
        CreateNextSection();
    }

    /// <summary>
    /// Leaving a section recycles whichever section is oldest in mSectionList, keeping at least
    /// one.
    /// </summary>
    public void onLeaveSection(uint sectionId)
    {
        RecyclePreSection();
    }
}
