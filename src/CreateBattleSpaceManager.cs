using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A lazily created singleton that chains a fixed level's sections in their configured order and
/// spawns its boss.
/// </summary>
public class CreateBattleSpaceManager : SystemBase
{
    private const string SECTION_OBJECT_PATH = @"Prefabs/Section";
    private const string SECTION_DEFINE = "BattleSpace";
    private const string BOSS_TAG = "Boss";

    #region Member

    private int mLevelID = 0;
    public int pLevelID
    {
        get { return mLevelID; }
        set { mLevelID = value; }
    }

    private int mSectionIndex = 0;

    List<string> mSectionIDList = new List<string>();
    List<Section> mSectionList = new List<Section>();
    List<Transform> mEnterCollderList = new List<Transform>();
    List<Transform> mLeaveColliderList = new List<Transform>();
    private GameBackgroundControl mBackgroundControl = null;
    Vector3 mEndPoint = Vector3.zero;
    public Vector3 pEndPoint
    {
        get { return mEndPoint; }
    }

    private BossManager mBossManager = null;

    private Timer mCreateBossTimer = null;

    #endregion

    #region Instance

    private static object mLock = new object();
    private static CreateBattleSpaceManager mInstance = null;

    public static CreateBattleSpaceManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CreateBattleSpaceManager();
                }
                return mInstance;
            }
        }
    }

    #endregion

    #region Interface Implements

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        if (mBackgroundControl != null)
        {
            mBackgroundControl.LateUpdate(deltaTime);
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mCreateBossTimer != null)
        {
            mCreateBossTimer.Update(deltaTime);
        }
    }

    #endregion


    /// <summary>
    /// BossComing runs once, when the timer created here, driven from OnSystemUpdate, ends (1 s).
    /// </summary>
    public void CreateBoss(int bossId)
    {
        ParamTable table = new ParamTable();
        table.SetInt32(BOSS_TAG, bossId);
        mCreateBossTimer = Timer.CreateTimer(1, BossComing, table);
    }

    private void BossComing(ParamTable table)
    {
        int bossID = table.GetInt32(BOSS_TAG);
        mBossManager = new BossManager();
        mBossManager.Init();
        mBossManager.CreateBoss(bossID);
    }

    /// <summary>
    /// Level 0 falls back to level 100. The level note must hold the end point as three floats
    /// separated by '*', for example "0*0*1500"; fewer parts throw.
    /// </summary>
    public void CreateGameScene()
    {
        mSectionIndex = 0;
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        if (0 == mLevelID)
        {
            mLevelID = 100;
        }
        mSectionIDList = LevelConfig.Instance.GetSectionIDList(mLevelID);
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(mLevelID));
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(mLevelID));
        string note = LevelConfig.Instance.GetNote(mLevelID);
        string[] parts = note.Split('*');
        mEndPoint = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
        
        CreateSection(mSectionIDList[0]);
    }
    private Section CreateSection(string ID)
    {
        Transform sectionT = SpawnManager.Instance.SpawnItemByPath(SECTION_OBJECT_PATH, 5);
        if (null == sectionT)
        {
            return null;
        }
        sectionT.parent = null;
        Section section = sectionT.GetComponent<Section>();
        section.InitByID(SECTION_DEFINE, ID, mSectionIndex);
        mSectionList.Add(section);
        return section;
    }
    public bool IsSectionEnterCollider(Transform trans)
    {
        if(mEnterCollderList.IndexOf(trans) >= 0)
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
    /// <summary>
    /// Nothing happens once the last configured ID is reached. The new section is already appended,
    /// so Count-2 is the previous section, and the new one starts at that section's end point.
    /// </summary>
    public void CreateNextSection()
    {
        if (mSectionIndex <= (mSectionIDList.Count - 2))
        {
            mSectionIndex++;
        }
        else
        {
            return;
        }
        Section section = CreateSection(mSectionIDList[mSectionIndex]);
        Section preSection = mSectionList[mSectionList.Count - 2];
        section.transform.position = preSection.mEndPosition.position;
    }
    /// <summary>
    /// At least one section is always kept. The oldest section's enter and leave colliders are
    /// dropped with it, and it is recycled before its transform goes back to the pool.
    /// </summary>
    public void RecyclePreSection()
    {
        if (mSectionList.Count < 2)
        {
            return;
        }
        if (mEnterCollderList.Count > 0)
        {
            mEnterCollderList.RemoveAt(0);
        }
        if (mLeaveColliderList.Count > 0)
        {
            mLeaveColliderList.RemoveAt(0);
        }
        mSectionList[0].Recycle();
        SpawnManager.Instance.DespawnItem(mSectionList[0].transform);
        mSectionList.RemoveAt(0);
    }

    /// <summary>
    /// Returns Vector3.zero when no section qualifies.
    /// </summary>
    public Vector3 GetNearestSafeRebornPointPos(Vector3 playerPos)
    {
        Vector3 tempPoint = Vector3.zero;
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            if (mSectionList[i].transform.position.x < playerPos.x)
            {
                for (int j = 0; j < mSectionList[i].mRoadSafeRebornPointList.Count; ++j)
                {
                    if (mSectionList[i].mRoadSafeRebornPointList[j].position.x > playerPos.x)
                    {
                        return mSectionList[i].mRoadSafeRebornPointList[j].position;
                    }
                    if (j == (mSectionList[i].mRoadSafeRebornPointList.Count - 1))
                    {
                        tempPoint =  mSectionList[i].mRoadSafeRebornPointList[j].position;
                    }
                }
                
            }
        }
        return tempPoint;
    }

    /// <summary>
    /// Each section is recycled before its transform is despawned.
    /// </summary>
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
            mSectionList[i].Recycle();
            SpawnManager.Instance.DespawnItem(mSectionList[i].transform);
        }
        mSectionList.Clear();
        mSectionIDList.Clear();
        if (mBossManager != null)
        {
            mBossManager.Release();
        }
        mBossManager = null;
        mCreateBossTimer = null;
    }
}
