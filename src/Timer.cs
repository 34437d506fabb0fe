/// <summary>
/// Counts elapsed time from the deltas fed to Update, firing an optional interval callback and a
/// one-shot finish callback, both given the same ParamTable. A new timer is already playing, so it
/// counts from its first Update without Start. Pause and Resume only gate counting, while Stop and
/// Destroy mark it finished, so Update does nothing afterwards.
/// </summary>
public class Timer
{
    protected float mTotalTime = 0.0f;
    protected float mTimePass = 0.0f;
    protected float mIntervalTime = 0.0f;
    protected float mIntervalTimePass = 0.0f;

    protected OnTimeIntervalCallBack mIntervalCallBack;
    protected OnTimeFinishCallBack mCallBack;

    protected ParamTable mTable;

    protected bool mIsFinish = false;
    protected bool mIsPlaying = true;

    /// <summary>
    /// Starts true and is cleared when the timer finishes; callers may also set it.
    /// </summary>
    protected bool mIsSecondAtk = true;

    public Timer()
    {
        mIsFinish = false;
        mTimePass = 0;
        mIsPlaying = true;
    }

    public Timer(float totalTime)
    {
        mIsFinish = false;
        mTimePass = 0.0f;
        mTotalTime = totalTime;
        mIsPlaying = true;
    }

    public bool pIsFinish
    {
        get { return mIsFinish; }
    }
    
    public bool pIsSecondAtk
    {
        get { return mIsSecondAtk; }
        set { mIsSecondAtk = value; }
    }

    public bool pIsPlaying
    {
        get { return mIsPlaying; }
    }

    public static Timer CreateTimer(float totalTime, OnTimeFinishCallBack callBack = null, ParamTable table = null)
    {
        Timer timer = new Timer(totalTime);
        timer.SetCallback(callBack);
        timer.SetCallbackParam(table);
        return timer;
    }

    public void SetTotalTime(float totalTime)
    {
        mTotalTime = totalTime;
    }

    public void SetIntervalCallback(float intervalTime, OnTimeIntervalCallBack callBack)
    {
        mIntervalTime = intervalTime;
        mIntervalCallBack = callBack;
    }
    public void SetCallback(OnTimeFinishCallBack callBack)
    {
        mCallBack = callBack;
    }

    public void SetCallbackParam(ParamTable table)
    {
        mTable = table;
    }

    public void Start()
    {
        Reset();
        mIsPlaying = true;
    }

    public void Stop()
    {
        mIsFinish = true;
        mIsPlaying = false;
    }

    public void Pause()
    {
        mIsPlaying = false;
    }
    public void Resume()
    {
        mIsPlaying = true;
    }

    public void Update(float deltaTime)
    {
        if (mIsPlaying && !mIsFinish)
        {
            mTimePass += deltaTime;
            mIntervalTimePass += deltaTime;

            // The interval counter is zeroed, not reduced, so any overshoot is lost: with an
            // interval of 1.0 and deltas of 0.6, it fires at 1.2 and next at 2.4. With the default
            // interval of 0, it fires on every counted update.
            if (mIntervalTimePass >= mIntervalTime)
            {
                mIntervalTimePass = 0f;
                if (mIntervalCallBack != null)
                {
                    mIntervalCallBack(mTable);
                }
            }
            
            // This check follows the interval check, so the last tick can fire both callbacks.
            // Setting mIsFinish stops further counting, so the finish callback runs only once
            // until Start or Reset.
            if (mTimePass >= mTotalTime)
            {
                mIsFinish = true;
                mIsSecondAtk = false;
                if (mCallBack != null)
                {
                    mCallBack(mTable);
                }
            }
        }
    }

    public void Reset()
    {
        mTimePass = 0f;
        mIntervalTimePass = 0f;
        mIsFinish = false;
    }
    
    public void Destroy()
    {
        mCallBack = null;
        mTable = null;
        mTimePass = 0f;
        mIntervalTimePass = 0f;
        mIsFinish = true;
    }
}
