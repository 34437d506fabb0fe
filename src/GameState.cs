using System.Collections;

/// <summary>
/// Base of every game state (GS*). GameStateManager drives the hooks; Update and LateUpdate come
/// through SystemBase, so GSLottery can override OnSystemUpdate/OnSystemLateUpdate.
/// </summary>
public abstract class GameState : SystemBase
{
    /// <summary>
    /// Key of the scene name in the ParamTable given to GameSceneManager.LoadAsyncScene.
    /// </summary>
    public const string SCENE_TAG = "SceneName";

    protected EGameMode mGameMode;
    protected EGameState mGameState;

    public EGameMode pGameMode { get { return mGameMode; } }
    public EGameState pGameState { get { return mGameState; } }

    public bool IsLoading { get; set; }

    /// <summary>
    /// Entered through GameStateManager.ChangeGS: the overrides start their scene load here.
    /// </summary>
    public virtual void JumpGS()
    {
    }

    /// <summary>
    /// Entered through GameStateManager.SwitchGS, without a scene load.
    /// </summary>
    public virtual void SwitchGS()
    {
    }

    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase pre = null) where T : UIBoxBase
    {
        return UIManager.Instance.CreateAndGetUIPage<T>(data, pre);
    }

    public UIBoxBase CreateAndGetUIPage(System.Type type, object data = null, UIBoxBase pre = null)
    {
        return UIManager.Instance.CreateAndGetUIPage(type, data, pre);
    }

    /// <summary>
    /// The page if it was built, else null (nothing is created).
    /// </summary>
    public T GetUIPage<T>() where T : UIBoxBase
    {
        return UIManager.Instance.GetUIPage<T>();
    }

    /// <summary>
    /// True when no normal page other than the quit panel and the run HUD is showing.
    /// </summary>
    public bool IsOnlyQuitPanel()
    {
        var list = UIManager.Instance.pNormalList;
        for (int i = 0; i < list.Count; i++)
        {
            UIBoxBase box = list[i];
            if (box == null || !box.pIsShow)
            {
                continue;
            }
            if (box is TDQuitPanel || box is TDGamePanel)
            {
                continue;
            }
            return false;
        }
        return true;
    }

    protected virtual void OnActivity()
    {
    }

    protected virtual void OnDeactivity()
    {
    }

    protected virtual void OnGameStateInit()
    {
    }

    protected virtual void OnGameStateWasLoaded(int levelId)
    {
    }

    /// <summary>
    /// Runs as a coroutine after the scene is loaded; it must end with SetTargetProcess(100).
    /// </summary>
    protected virtual IEnumerator OnPreloadingRes()
    {
        GameSceneManager.Instance.SetTargetProcess(100);
        yield break;
    }

    protected virtual void OnFinishLoadingScene()
    {
    }

    protected virtual void OnGameStateGoingUnload()
    {
    }

    protected virtual void OnGameStateDestroy()
    {
    }

    protected virtual void OnGameStateUpdate(float deltaTime)
    {
    }

    protected virtual void OnGameStateLateUpdate(float deltaTime)
    {
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        OnGameStateUpdate(deltaTime);
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        OnGameStateLateUpdate(deltaTime);
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        OnGameStateWasLoaded(levelId);
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        OnGameStateGoingUnload();
    }

    // Entry points for GameStateManager and GameSceneManager.
    internal void Activity()
    {
        OnActivity();
    }

    internal void Deactivity()
    {
        OnDeactivity();
    }

    internal void GameStateInit()
    {
        OnGameStateInit();
    }

    internal IEnumerator PreloadingRes()
    {
        return OnPreloadingRes();
    }

    internal void FinishLoadingScene()
    {
        OnFinishLoadingScene();
    }

    internal void GameStateDestroy()
    {
        OnGameStateDestroy();
    }
}
