/*
 * Runs a single shared countdown that starts at AWARD_WAIT_SECOND seconds and drains on every
 * system update. Each call to AwardCountDown lowers the remaining time, splits it into whole
 * minutes and leftover seconds, and formats them as "MM : SS". Once under one second remains, the
 * timer is pinned at zero and the method returns an empty string.
 */
using UnityEngine;

public class MainAwardManager : SystemBase
{
    
    static object mLock = new object(); //thread-safe;
    static MainAwardManager mInstance = null;
    public const int AWARD_WAIT_SECOND = 299; //倒计时等待时间
    float mMinutes;
    float mSeconds;
    float mAwardTimeLeft = AWARD_WAIT_SECOND;

    public MainAwardManager() : base() { }

    public float AwardTimeLeft
    {
        get { return mAwardTimeLeft; }
        set { mAwardTimeLeft = value; }
    }

    public float Minutes
    {
        get { return mMinutes; }
        set { mMinutes = value; }
    }

    public float Seconds
    {
        get { return mSeconds; }
        set { mSeconds = value; }
    }

    public static MainAwardManager Instance
    {
        get 
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MainAwardManager();
                }
                return mInstance;
            }
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        AwardCountDown();

    }


    public string AwardCountDown()
    {
        // Uses Unity's Time.deltaTime rather than OnSystemUpdate's argument, and halves it, so one
        // second of timer passes for every two seconds of frame time.
        mAwardTimeLeft -= Time.deltaTime/2;
        // Minutes and Seconds are set before the clamp below. For example, 125.4 left gives
        // Floor(2.09) = 2 minutes and 125.4 % 60 = 5.4 seconds, which format as "02 : 05".
        mMinutes = Mathf.Floor(mAwardTimeLeft / 60);
        mSeconds = mAwardTimeLeft % 60;
        string awardCountDown = string.Format("{0:00} : {1:00}", mMinutes, mSeconds);

        // The int cast truncates, so any value below 1.0, such as 0.7, counts as finished and is
        // reset to exactly 0.
        if ((int)mAwardTimeLeft <= 0)
        {
            mAwardTimeLeft = 0;
            return string.Empty;
            
        }

        return awardCountDown;
    }
}
