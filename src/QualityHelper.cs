/*
 * Picks a quality level once. A saved SystemConfig level is used as is; -1 means none is saved, so
 * an automatically chosen level is taken and a one-time frame-rate probe is armed for gameplay.
 * When the probe ends, the level may be raised by one or two and is stored in player data.
 */
using UnityEngine;
// update quality settings dynamically

public class QualityHelper : SystemBase {
    private static object mLock = new object();
    private static QualityHelper mInstance = null;
    public static QualityHelper Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new QualityHelper();
                }
                return mInstance;
            }
        }
    }

    public int pCurrentQuality { get { return mCurrentQuality; } }

    private const float DETECT_TIME = 15.0f;
    private const float MIN_SECONDS = 1 * 60.0f;

    private bool mStartCheck;
    private int mCurrentQuality;
    private float mTimePass;
    private int mFrameCount;

    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        if (SystemConfig.Instance.QualityLevel != -1)
        {
            mCurrentQuality = SystemConfig.Instance.QualityLevel;
        }
        else
        {
            mCurrentQuality = ExtremeChecker.AutoChooseQualityLevel();
            mStartCheck = true;
        }
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        // Frames count only while the game state is GSGame, so time spent in menus does not enter
        // the sample.
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame && mStartCheck)
        {
            mTimePass += deltaTime;
            mFrameCount += 1;
            if (mTimePass >= DETECT_TIME)
            {
                // Uses the fixed constants, not mTimePass: frames × 4 / 60 equals frames / 15. For
                // example, 300 frames gives 20, which is within 17.5 to 22.5, so +1; 240 frames
                // gives 16, below 17.5, so +2; 400 frames gives about 26.7, so no change.
                float FPS = System.Convert.ToSingle(mFrameCount) * 4 / MIN_SECONDS;
                if (FPS <= 22.5f && FPS >= 17.5f) { mCurrentQuality += 1; }
                else if (FPS < 17.5f) { mCurrentQuality += 2; }
                UpdateQualitySettings();
                mStartCheck = false;
            }
        }
    }

    /// <summary>
    /// Only records and saves the level; nothing here applies it to Unity's QualitySettings.
    /// </summary>
    void UpdateQualitySettings()
    {
        DataCenter.Instance.PlayerData.QualityLevel = mCurrentQuality;
        DataCenter.Instance.PlayerData.SaveConfigData();
    }
}
