using System.Collections.Generic;

/// <summary>
/// Owns the current game state. ChangeGS goes through GSLoading and a scene load; SwitchGS stacks
/// states over a base state without a load, and PopSwitchGS returns to that base.
/// </summary>
public class GameStateManager : SystemBase
{
    private static object mLock = new object();
    private static GameStateManager mInstance = null;

    public static GameStateManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameStateManager();
                }
                return mInstance;
            }
        }
    }

    // Never null: a loading state stands until the first state is entered.
    private GameState mCurrentGS = new GSLoading();
    // State that ChangeGS goes to once GSLoading has cleared the old one.
    private GameState mNextGS = null;
    // State being left by ChangeGS; it gets OnGameStateGoingUnload on level unload.
    private GameState mLeavingGS = null;
    // State that was current when the first SwitchGS happened (GSGame, GSEndless).
    private GameState mBaseGS = null;
    // States entered by SwitchGS since then, oldest first.
    private List<GameState> mSwitchList = new List<GameState>();

    public GameState pCurrentGS { get { return mCurrentGS; } }

    /// <summary>
    /// Leaves the current state for a new T: the loading panel opens, the old state is deactivated,
    /// GSLoading clears the switch stack and unloads the level, then JmpToGS enters T.
    /// </summary>
    public void ChangeGS<T>() where T : GameState, new()
    {
        if (mNextGS != null)
        {
            // A change is already on its way: it goes to T instead.
            mNextGS = new T();
            return;
        }

        TDLoadingPanel loading = UIManager.Instance.CreateAndGetUIPage<TDLoadingPanel>();
        if (loading != null)
        {
            loading.Show();
        }

        if (mCurrentGS != null)
        {
            mCurrentGS.Deactivity();
        }
        // During a switch the level belongs to the base state; the stacked ones are destroyed by
        // ClearSwitchGS.
        mLeavingGS = mBaseGS != null ? mBaseGS : mCurrentGS;
        mBaseGS = null;

        mNextGS = new T();
        mCurrentGS = new GSLoading();
        mCurrentGS.JumpGS();
    }

    /// <summary>
    /// Called by GSLoading after the unload: the pending state becomes current and loads its scene.
    /// </summary>
    public void JmpToGS()
    {
        if (mNextGS == null)
        {
            return;
        }
        mCurrentGS = mNextGS;
        mNextGS = null;
        mLeavingGS = null;
        mCurrentGS.GameStateInit();
        mCurrentGS.JumpGS();
    }

    /// <summary>
    /// Enters gs over the current state without a scene load.
    /// </summary>
    public void SwitchGS(GameState gs)
    {
        if (gs == null)
        {
            return;
        }
        if (mCurrentGS != null)
        {
            mCurrentGS.Deactivity();
        }
        if (mBaseGS == null)
        {
            mBaseGS = mCurrentGS;
        }
        mSwitchList.Add(gs);
        mCurrentGS = gs;
        gs.SwitchGS();
        gs.Activity();
    }

    /// <summary>
    /// Returns to the base state and activates it again; its OnActivity clears the stacked states.
    /// </summary>
    public void PopSwitchGS()
    {
        if (mBaseGS == null)
        {
            Logger.Error("PopSwitchGS without a switched state");
            return;
        }
        if (mCurrentGS != null)
        {
            mCurrentGS.Deactivity();
        }
        mCurrentGS = mBaseGS;
        mBaseGS = null;
        mCurrentGS.Activity();
    }

    /// <summary>
    /// OnGameStateDestroy on every state entered by SwitchGS, then forgets them.
    /// </summary>
    public void ClearSwitchGS()
    {
        List<GameState> list = new List<GameState>(mSwitchList);
        mSwitchList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GameStateDestroy();
        }
    }

    /// <summary>
    /// The game starts in GSMain, through the same load path as every later change.
    /// </summary>
    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        GuideManager.Instance.RegisterGuideCheck();
        ChangeGS<GSMain>();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mCurrentGS != null)
        {
            mCurrentGS.Update(deltaTime);
        }
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        if (mCurrentGS != null)
        {
            mCurrentGS.LateUpdate(deltaTime);
        }
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        if (mLeavingGS != null)
        {
            GameState leaving = mLeavingGS;
            mLeavingGS = null;
            leaving.OnLevelGoingUnload();
        }
        HideNormalPages();
    }

    // The pages outlive the scene: the ones the old state left open (GSMain has recorded them by
    // now) close with it; the loading panel stays.
    private void HideNormalPages()
    {
        List<UIBoxBase> pages = new List<UIBoxBase>(UIManager.Instance.pNormalList);
        for (int i = 0; i < pages.Count; i++)
        {
            if (pages[i] != null && !(pages[i] is TDLoadingPanel))
            {
                pages[i].Hide();
            }
        }
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        if (mCurrentGS != null)
        {
            mCurrentGS.OnLevelWasLoaded(levelId);
        }
    }
}
