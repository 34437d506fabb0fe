using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene of a state, then runs the state's preload and starts it once the preload sets
/// the progress to 100. TDLoadingPanel is shown meanwhile.
/// </summary>
public class GameSceneManager : SystemBase
{
    private static object mLock = new object();
    private static GameSceneManager mInstance = null;

    public static GameSceneManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameSceneManager();
                }
                return mInstance;
            }
        }
    }

    private int mTargetProcess = 0;
    // Counts the loads; a load that a newer one replaced stops.
    private int mLoadCount = 0;

    /// <summary>
    /// Preload progress in percent, set by the states' OnPreloadingRes; 100 starts the state.
    /// </summary>
    public void SetTargetProcess(int process)
    {
        mTargetProcess = process;
        ShowProgress(50 + process / 2);
    }

    /// <summary>
    /// Reads the scene name under GameState.SCENE_TAG and loads it.
    /// </summary>
    public void LoadAsyncScene(ParamTable pt)
    {
        string sceneName = pt.GetString(GameState.SCENE_TAG);
        mTargetProcess = 0;

        TDLoadingPanel loading = UIManager.Instance.CreateAndGetUIPage<TDLoadingPanel>();
        if (loading != null)
        {
            loading.Show();
        }

        mLoadCount++;
        GameInterface.Instance.StartCoroutine(LoadScene(sceneName, mLoadCount));
    }

    private IEnumerator LoadScene(string sceneName, int loadId)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        while (op != null && !op.isDone)
        {
            ShowProgress((int)(op.progress * 50f));
            yield return null;
        }
        ShowProgress(50);
        if (loadId != mLoadCount)
        {
            yield break;
        }

        SystemManager.Instance.OnLevelWasLoaded(SceneManager.GetActiveScene().buildIndex);

        GameState gs = GameStateManager.Instance.pCurrentGS;
        GameInterface.Instance.StartCoroutine(gs.PreloadingRes());
        while (mTargetProcess < 100)
        {
            if (loadId != mLoadCount)
            {
                yield break;
            }
            yield return null;
        }
        if (loadId != mLoadCount)
        {
            yield break;
        }

        gs.FinishLoadingScene();
        TDLoadingPanel loading = UIManager.Instance.GetUIPage<TDLoadingPanel>();
        if (loading != null)
        {
            loading.Hide();
        }
        gs.Activity();
    }

    // The scene load fills the bar to 50 %, the state's preload from 50 to 100 %.
    private void ShowProgress(int process)
    {
        TDLoadingPanel loading = UIManager.Instance.GetUIPage<TDLoadingPanel>();
        if (loading != null && loading.pIsShow)
        {
            loading.SetProgress(process);
        }
    }
}
