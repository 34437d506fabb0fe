/// <summary>
/// Holds the game's systems in one ordered list and passes every lifecycle call to them in that
/// order. Initialize must run first: it fixes the screen setup, requests global data through
/// GameCommand, registers the singleton systems, then initialises them. Each per-frame call and
/// each level event walks the list front to back. Destroy tears every system down before emptying
/// the list, so a later Initialize would register them again.
/// </summary>
public class SystemManager : SingletonNoMono<SystemManager>
{
    /// <summary>
    /// Order matters: index 0 is initialised, updated and destroyed first.
    /// </summary>
    private System.Collections.Generic.List<SystemBase> mSystemList;

	public SystemManager()
    {
        mSystemList = new System.Collections.Generic.List<SystemBase>();
	}

    public void Initialize()
    {
        SetResolution();

        GameCommand.GetGameGlobalData();
        GameCommand.GetDLGameGlobalData();
        GameCommand.GetTDGameGlobalData();

        // Systems are registered only after the three global data requests, so every system's Init
        // runs after them.
        CreateSystem();
        InitSystem();
    }

    public void Destroy()
    {
        DestroySystem();
    }
    public void Update(float deltaTime)
    {
        UpdateSystem(deltaTime);
    }
    public void FixedUpdate(float deltaTime)
    {
        FixedUpdateSystem(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        LateUpdateSystem(deltaTime);
    }

    public void OnLevelGoingUnload()
    {
        SystemLevelGoingUnload();
    }

    public void OnLevelWasLoaded(int levelId)
    {
        SystemLevelWasLoaded(levelId);
    }

    private void InitSystem()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Init();
        }
    }

    private void DestroySystem()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Destroy();
        }
        // Clearing follows the loop, so each system is destroyed once, in registration order,
        // before the list is emptied.
        ClearSystemBase();
    }

    private void UpdateSystem(float deltaTime)
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Update(deltaTime);
        }
    }

    private void FixedUpdateSystem(float deltaTime)
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].FixedUpdate(deltaTime);
        }
    }

    private void LateUpdateSystem(float deltaTime)
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].LateUpdate(deltaTime);
        }
    }

    private void SystemLevelGoingUnload()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].OnLevelGoingUnload();
        }

        //Unload Pools after all System unload
        PoolsManager.Instance.ReleasePools();
    }

    private void SystemLevelWasLoaded(int levelId)
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].OnLevelWasLoaded(levelId);
        }
    }

    /// <summary>
    /// Registration order here is the order of every later pass, so moving a line changes when that
    /// system initialises, updates and is destroyed relative to the others.
    /// </summary>
    private void CreateSystem()
    {
        AddSystemBase(CfgCollectorManager.Instance);
        AddSystemBase(PlayerControlManager.Instance);
        AddSystemBase(AudioManager.Instance);
        AddSystemBase(RenderTextureManager.Instance);
        AddSystemBase(UIManager.Instance);
        AddSystemBase(SpawnManager.Instance);
        AddSystemBase(RoleService.Instance);
        AddSystemBase(CameraManager.Instance);
		AddSystemBase(DLGuideManager.Instance);
		AddSystemBase(TutorialManager.Instance);
        AddSystemBase(GameSceneManager.Instance);
        AddSystemBase(GameStateManager.Instance);
        AddSystemBase(EnvironmentManager.Instance);
        AddSystemBase(ScreenEffectManager.Instance);
        AddSystemBase(QualityHelper.Instance);
        AddSystemBase(PurchaseManager.Instance);
        AddSystemBase(EnergyManager.Instance);
        AddSystemBase(LotteryManager.Instance);
        AddSystemBase(TimeManager.Instance);
    }

    private void AddSystemBase(SystemBase sb)
    {
        // Duplicates are ignored, so registering the same instance twice keeps its first position.
        if (!mSystemList.Contains(sb))
        {
            mSystemList.Add(sb);
        }
    }

    private void InsertSystemBaseAtTop(SystemBase sb)
    {
        if (!mSystemList.Contains(sb))
        {
            mSystemList.Insert(0, sb);
        }
        else
        {
            // An instance already present is removed and inserted again, which moves it to index
            // 0; the recursive call goes only one level deep because Contains is false after the
            // removal.
            RemoveSystemBase(sb);
            InsertSystemBaseAtTop(sb);
        }
    }

    private void RemoveSystemBase(SystemBase sb)
    {
        if (mSystemList.Contains(sb))
        {
            mSystemList.Remove(sb);
        }
    }

    private void ClearSystemBase()
    {
        mSystemList.Clear();
    }

    private void SetResolution()
    {
        // Keeps the screen awake and locks the game to portrait by turning off all four
        // autorotation directions before setting the orientation.
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        UnityEngine.Screen.autorotateToLandscapeLeft = false;
        UnityEngine.Screen.autorotateToLandscapeRight = false;
        UnityEngine.Screen.autorotateToPortrait = false;
		UnityEngine.Screen.autorotateToPortraitUpsideDown = false;
        UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.Portrait;
    }
}
