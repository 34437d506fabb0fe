/// <summary>
/// 新手引导管理类
/// </summary>
public class TutorialManager : SystemBase
{
    /// <summary>
    /// Shared lock so concurrent first reads of Instance create only one manager.
    /// </summary>
    private static object mLock = new object();
    private static TutorialManager mInstance = null;

    public static TutorialManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new TutorialManager();
                }
                return mInstance;
            }
        }
    }

    public TutorialManager()
    {
        // Starting at None means any real step passed to StartNextTutorial differs from the
        // current one and is not skipped by its equality check.
        mCurrentStep = ETutorialStep.None;
    }

    private ETutorialStep mCurrentStep;//当前的引导步骤
    public ETutorialStep pCurrentStep { get { return mCurrentStep; } }

    private TutorialLogic mTutorialLogic;//当前的引导逻辑
    public TutorialLogic pTutorialLogic { get { return mTutorialLogic; } }

    /// <summary>
    /// Once true, FinishCurrentStep and StartNextTutorial return immediately; it is set by
    /// CheckTutorial and by reaching FinishAll.
    /// </summary>
    private bool mFinish;//新手引导标记
    /// <summary>
    /// 新手引导是否完成
    /// </summary>
    public bool pFinish { get { return mFinish; } }

    /// <summary>
    /// 检查是否需要新手引导
    /// </summary>
    public void CheckTutorial()
    {
        mFinish = true;
        if (!mFinish)
        {
            StartNextTutorial(ETutorialStep.StartGame);
        }
    }

    /// <summary>
    /// 结束当前步骤
    /// </summary>
    /// <param name="step"></param>
    public void FinishCurrentStep(ETutorialStep step)
    {
        if (mFinish) return;
        // Only the step now running may be finished; a mismatched step is logged and leaves its
        // logic alive.
        if (step != mCurrentStep)
        {
            UnityEngine.Debug.LogError("Tutorial Step Error!!!! Current is " + mCurrentStep + " but Enter is" + step);
            return;
        }
        // Destroys the logic but keeps mCurrentStep, so asking to start that same step again is
        // ignored while a different step proceeds.
        if (mTutorialLogic != null)
        {
            mTutorialLogic.Destroy();
            mTutorialLogic = null;
        }
    }

    /// <summary>
    /// 开始一个新的步骤
    /// </summary>
    /// <param name="step"></param>
    public void StartNextTutorial(ETutorialStep step)
    {
        if (mFinish) return;
        // Repeating the current step is a no-op, so running logic is not torn down and rebuilt.
        if (step == mCurrentStep) return;
        // The old logic is destroyed before the step changes, so at most one TutorialLogic is
        // alive at a time.
        if (mTutorialLogic != null)
        {
            mTutorialLogic.Destroy();
            mTutorialLogic = null;
        }
        mCurrentStep = step;
        // Each step builds its own logic and calls Init at once, so OnSystemUpdate only drives
        // initialized logic; FinishAll sets mFinish with no logic, and any other value just
        // records the step.
        switch (step)
        {
            case ETutorialStep.StartGame:
                mTutorialLogic = new TL_StartGame();
                mTutorialLogic.Init();
                break;
            case ETutorialStep.SelectLevel:
                mTutorialLogic = new TL_SelectLevel();
                mTutorialLogic.Init();
                break;
            case ETutorialStep.StartLevel:
                mTutorialLogic = new TL_StartLevel();
                mTutorialLogic.Init();
                break;
            case ETutorialStep.StartJump:
                mTutorialLogic = new TL_StartJump();
                mTutorialLogic.Init();
                break;
            case ETutorialStep.StartAttack:
                mTutorialLogic = new TL_StartAttack();
                mTutorialLogic.Init();
                break;
            case ETutorialStep.FinishAll:
                mFinish = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Drives the current step's logic each frame and does nothing between steps.
    /// </summary>
    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mTutorialLogic != null)
        {
            mTutorialLogic.Update(deltaTime);
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        CheckTutorial();
    }
}
