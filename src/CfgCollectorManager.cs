/*
 * Keeps one shared set of configuration readers. OnSystemInit creates the readers, registers them
 * in mCfgList and then has each registered reader load its data. OnSystemDestroy destroys the
 * readers and unregisters them. The typed properties return the same reader objects, so they are
 * null until OnSystemInit has run. The static ConfigDataT<T>.LoadConfig calls run inside
 * CreateCfg, before any registered reader's LoadCfg.
 */
using System.Collections.Generic;

public class CfgCollectorManager : SystemBase
{
	/// <summary>
	/// The first access creates the instance. The lock makes threads that arrive at the same time
	/// share one object. The constructor is public, so an object made with new is separate from
	/// this one.
	/// </summary>
	public static CfgCollectorManager Instance
	{
		get
		{
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new CfgCollectorManager();
				}

				return mInstance;
			}
		}
	}

	/// <summary>
	/// Monitor object that guards the lazy creation in Instance.
	/// </summary>
	private static object mLock = new object();

	private static CfgCollectorManager mInstance = null;

	/// <summary>
	/// Registered readers, kept in registration order; LoadCfg and ClearCfg walk it by index in
	/// that order. It is filled only through AddCfg.
	/// </summary>
	private List<CfgCollector> mCfgList = null;

	private RoadCfgReader mRoadCfgReader;
	private ItemCfgReader mItemCfgReader;
	private MaterialCfgReader mMaterialCfgReader;
	private EnvironmentBackgroundCfgReader mEnvironmentBackgroundCfgReader;
	private SceneryCfgReader mSceneryCfgReader;
	private RoleLogicAttackCfgReader mRoleLogicAttackCfgReader;
	private BossLogicBeAttackCfgReader mBossLogicBeAttackCfgReader;
	private BossLogicTauntCfgReader mBossLogicTauntCfgReader;
	private BossLogicStandCfgReader mBossLogicStandCfgReader;
	private BossLogicAttackCfgReader mBossLogicAttackCfgReader;
	private BossLogicHeiYeShiZheAttackCfgReader mBossLogicHeiYeShiZheAttackCfgReader;
	private BossLogicJuShenAttackCfgReader mBossLogicJuShenAttackCfgReader;
	private BossLogicMoreFaceAttackCfgReader mBossLogicMoreFaceAttackCfgReader;
	private BossLogicDeadCfgReader mBossLogicDeadCfgReader;
	private BossLogicEnterCfgReader mBossLogicEnterCfgReader;
	private OnlineCtlCfgReader mOnlineCtlCfgReader;
	private LoadingTipsCfgReader mLoadingTipsCfgReader;

	//--Property Begin
	public RoadCfgReader pRoadCfgReader
	{
		// Each property returns its field as it stands. Before OnSystemInit that is null. After
		// OnSystemDestroy it is still the reader that ClearCfg destroyed, because the fields are
		// never reset.
		get { return mRoadCfgReader; }
	}
	
	public ItemCfgReader pItemCfgReader
	{
		get { return mItemCfgReader; }
	}	

	public MaterialCfgReader pMaterialCfgReader
	{
		get { return mMaterialCfgReader; }
	}
	
	public EnvironmentBackgroundCfgReader pEnvironmentBackgroundCfgReader
	{
		get { return mEnvironmentBackgroundCfgReader; }
	}
	
	public SceneryCfgReader pSceneryCfgReader
	{
		get { return mSceneryCfgReader; }
	}

	public RoleLogicAttackCfgReader pRoleLogicAttackCfgReader
	{
		get { return mRoleLogicAttackCfgReader; }
	}

	public BossLogicBeAttackCfgReader pBossLogicBeAttackCfgReader
	{
		get { return mBossLogicBeAttackCfgReader; }
	}

	public BossLogicTauntCfgReader pBossLogicTauntCfgReader
	{
		get { return mBossLogicTauntCfgReader; }
	}

	public BossLogicStandCfgReader pBossLogicStandCfgReader
	{
		get { return mBossLogicStandCfgReader; }
	}

	public BossLogicAttackCfgReader pBossLogicAttackCfgReader
	{
		get { return mBossLogicAttackCfgReader; }
	}

	public BossLogicHeiYeShiZheAttackCfgReader pBossLogicHeiYeShiZheAttackCfgReader
	{
		get { return mBossLogicHeiYeShiZheAttackCfgReader; }
	}

	public BossLogicJuShenAttackCfgReader pBossLogicJuShenAttackCfgReader
	{
		get { return mBossLogicJuShenAttackCfgReader; }
	}

	public BossLogicMoreFaceAttackCfgReader pBossLogicMoreFaceAttackCfgReader
	{
		get { return mBossLogicMoreFaceAttackCfgReader; }
	}

	public BossLogicDeadCfgReader pBossLogicDeadCfgReader
	{
		get { return mBossLogicDeadCfgReader; }
	}

	public BossLogicEnterCfgReader pBossLogicEnterCfgReader
	{
		get { return mBossLogicEnterCfgReader; }
	}

	public OnlineCtlCfgReader pOnlineCtlCfgReader
	{
		get { return mOnlineCtlCfgReader; }
	}

	public LoadingTipsCfgReader pLoadingTipsCfgReader
	{
		get { return mLoadingTipsCfgReader; }
	}
	//--Property End
		
	public CfgCollectorManager()
	{
		// The list exists from construction so that AddCfg can use it; the readers themselves are
		// created in OnSystemInit.
		mCfgList = new List<CfgCollector>();
	}

	protected override void OnSystemInit()
	{
		base.OnSystemInit();

		// Creation must come before loading: LoadCfg only walks what CreateCfg registered, so
		// swapping these two calls would load nothing.
		CreateCfg();

		LoadCfg();
	}

	protected override void OnSystemDestroy()
	{
		base.OnSystemDestroy();

		// Destroys every registered reader and empties the list, so a later OnSystemInit registers
		// new readers instead of adding duplicates.
		ClearCfg();
	}

	private void CreateCfg()
	{
		mRoadCfgReader = new RoadCfgReader();
		mItemCfgReader = new ItemCfgReader();
		mMaterialCfgReader = new MaterialCfgReader();
		mEnvironmentBackgroundCfgReader = new EnvironmentBackgroundCfgReader();
		mSceneryCfgReader = new SceneryCfgReader();
		
		// Registration order, not the creation order above, decides the load order in LoadCfg.
		AddCfg(mRoadCfgReader);
		AddCfg(mItemCfgReader);
		AddCfg(mMaterialCfgReader);
		AddCfg(mEnvironmentBackgroundCfgReader);
		AddCfg(mSceneryCfgReader);

		mBossLogicTauntCfgReader = new BossLogicTauntCfgReader();
		mBossLogicStandCfgReader = new BossLogicStandCfgReader();
		mBossLogicAttackCfgReader = new BossLogicAttackCfgReader();
		mBossLogicDeadCfgReader = new BossLogicDeadCfgReader();
		mBossLogicEnterCfgReader = new BossLogicEnterCfgReader();
		mBossLogicMoreFaceAttackCfgReader = new BossLogicMoreFaceAttackCfgReader();
		mBossLogicJuShenAttackCfgReader = new BossLogicJuShenAttackCfgReader();
		mBossLogicHeiYeShiZheAttackCfgReader = new BossLogicHeiYeShiZheAttackCfgReader();
		mBossLogicBeAttackCfgReader = new BossLogicBeAttackCfgReader();
		mOnlineCtlCfgReader = new OnlineCtlCfgReader();

		AddCfg(mBossLogicTauntCfgReader);
		AddCfg(mBossLogicStandCfgReader);
		AddCfg(mBossLogicAttackCfgReader);
		AddCfg(mBossLogicDeadCfgReader);
		AddCfg(mBossLogicEnterCfgReader);
		// The registration order here differs from the creation order: HeiYeShiZhe loads first,
		// then JuShen, then MoreFace.
		AddCfg(mBossLogicHeiYeShiZheAttackCfgReader);
		AddCfg(mBossLogicJuShenAttackCfgReader);
		AddCfg(mBossLogicMoreFaceAttackCfgReader);
		AddCfg(mBossLogicBeAttackCfgReader);
		AddCfg(mOnlineCtlCfgReader);

        mRoleLogicAttackCfgReader = new RoleLogicAttackCfgReader();
		AddCfg(mRoleLogicAttackCfgReader);

		mLoadingTipsCfgReader = new LoadingTipsCfgReader();
		AddCfg(mLoadingTipsCfgReader);

        // These typed tables load right here, during CreateCfg, so they finish before any reader
        // in mCfgList runs its LoadCfg.
        ConfigDataT<BossData>.LoadConfig();
        ConfigDataT<DayMissionData>.LoadConfig();
        ConfigDataT<DiamondAwardData>.LoadConfig();
        ConfigDataT<EndlessModeData>.LoadConfig();
        ConfigDataT<GameAtkVerifyData>.LoadConfig();
        ConfigDataT<GameModeData>.LoadConfig();
        ConfigDataT<GlobalData>.LoadConfig();
        ConfigDataT<DLGlobalData>.LoadConfig();
        ConfigDataT<TDGlobalData>.LoadConfig();
        ConfigDataT<GrowMissionData>.LoadConfig();
        ConfigDataT<LoginData>.LoadConfig();
        ConfigDataT<MissionNoEndData>.LoadConfig();
        ConfigDataT<ModelAnimationData>.LoadConfig();
        ConfigDataT<MonsterData>.LoadConfig();
        ConfigDataT<NoendMissionType>.LoadConfig();
        ConfigDataT<PassData>.LoadConfig();
        ConfigDataT<PaymentData>.LoadConfig();
        ConfigDataT<PropData>.LoadConfig();
        ConfigDataT<RecordMissionData>.LoadConfig();
        ConfigDataT<RoleData>.LoadConfig();
        ConfigDataT<RoleSkill>.LoadConfig();
        ConfigDataT<SDaysData>.LoadConfig();
        ConfigDataT<Shopdata>.LoadConfig();
        ConfigDataT<TaskData>.LoadConfig();
	}

	private void LoadCfg()
	{
		// Loads readers in list order. If one throws, the loop stops, the later readers stay
		// unloaded and the exception leaves OnSystemInit.
		for (int i = 0; i < mCfgList.Count; ++i)
		{
			mCfgList[i].LoadCfg();
		}
	}

	private void ClearCfg()
	{
		for (int i = 0; i < mCfgList.Count; ++i)
		{
			mCfgList[i].Destroy();
		}
		mCfgList.Clear();
	}

	private void AddCfg(CfgCollector cfg)
	{
		// Null readers are skipped, so the list never holds null and neither loop needs a null
		// check.
		if (cfg != null)
		{
			mCfgList.Add(cfg);
		}
	}
}
