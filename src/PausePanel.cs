/// <summary>
/// Pause menu that stops game time when shown and routes its three buttons by GameObject name to
/// continue, restart or return to the map, choosing the action from the current game state or mode.
/// </summary>
public class PausePanel : UIBoxBase {

    protected override void OnCreate() {
        base.OnCreate();

        GetElement<UIButton>("InfoList/ContinueBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/RestartBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/BackMapBtn").OnBindEventClick(ButtonClick);
    }
    protected override void OnShow() {
        base.OnShow();
        // Time stays paused here, and the endless and map paths below resume it before switching
        // state.
        TimeManager.Instance.GamePause();
    }
    protected override void OnHide() {
        base.OnHide();
    }

    void ButtonClick(UnityEngine.GameObject go) {
        OnButtonClick(go);
        // GSGame and GSEndless both return to DLGamePanel, and GSBattleSpace returns to
        // BattleSpacePanel. In any other state only the base click handling runs.
        if (go.name.Equals("ContinueBtn")) {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame) {
                ContinueGame<DLGamePanel>();
            } else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace) {
                ContinueGame<BattleSpacePanel>();
            } else if(GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless) {
                ContinueGame<DLGamePanel>();
            }

        } else if (go.name.Equals("RestartBtn")) {
            // NormalGame mode is tested before the state checks, so a normal game restarts
            // whatever its state. An endless restart hides, resumes time and re-enters GSEndless.
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame) {  
                RestartGame();
            } else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace) {
                RestartGame();
            } else if(GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless) {
                Hide();
                TimeManager.Instance.GameResume();
                GameStateManager.Instance.ChangeGS<GSEndless>();
            }
        } else if (go.name.Equals("BackMapBtn")) {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame) {
                BackMapGame();
            } else if(GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace) {
                BackMapGame();
            } else if(GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless) {
                Hide();
                TimeManager.Instance.GameResume();
                GameStateManager.Instance.ChangeGS<GSMain>();
            }

        } 
    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame<T>() where T : UIBoxBase {
        Hide();
        // The page is created through the current game state, then fetched from UIManager to start
        // its number flash.
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>();
        UIManager.Instance.GetUIPage<T>().StartNumFlash();
    }

    /// <summary>
    /// 重新开始游戏
    /// </summary>
    public void RestartGame()
    {
    }

    void OnGameInsideQuitConfirm(UnityEngine.GameObject go) {
        EnergyManager.Instance.EnergyPackageShow();
    }

    /// <summary>
    /// 返回地图主界面
    /// </summary>
    public void BackMapGame() {
        Hide();
        // Resuming before ChangeGS keeps the pause set in OnShow from carrying into GSMain.
        TimeManager.Instance.GameResume();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }
}
