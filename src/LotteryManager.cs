using System;

/// <summary>
/// The free lottery draw: ready when PlayerData.Lottery is 1. After a draw (Lottery 0, LotteryTime
/// set) the next one is ready once the interval TDLotteryPanel shows has passed, while draws are
/// left for the day.
/// </summary>
public class LotteryManager : SystemBase
{
    private static object mLock = new object();
    private static LotteryManager mInstance = null;

    public static LotteryManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new LotteryManager();
                }
                return mInstance;
            }
        }
    }

    private float mCheckTime = 0f;

    public bool IsLottery
    {
        get { return DataCenter.Instance.PlayerData.Lottery == 1; }
    }

    /// <summary>
    /// Seconds since the last draw, at most the interval.
    /// </summary>
    public int CountDownTime
    {
        get
        {
            PlayerData pd = DataCenter.Instance.PlayerData;
            double passed = (DateTime.Now - pd.LotteryTime).TotalSeconds;
            int interval = GetIntervalTime(pd);
            if (passed < 0)
            {
                return 0;
            }
            return passed > interval ? interval : (int)passed;
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        mCheckTime += deltaTime;
        if (mCheckTime < 1f)
        {
            return;
        }
        mCheckTime = 0f;

        PlayerData pd = DataCenter.Instance.PlayerData;
        if (pd.Lottery != 1 && pd.LotteryCount > 0 && CountDownTime >= GetIntervalTime(pd))
        {
            pd.Lottery = 1;
            DataCenter.Instance.PlayerData = pd;
            pd.SaveConfigData();
        }
    }

    // The same interval as TDLotteryPanel.GetIntervalTime.
    private static int GetIntervalTime(PlayerData pd)
    {
        switch ((pd.Vip > 0 ? 10 : 5) - pd.LotteryCount)
        {
            case 0:
                return 60;
            case 1:
                return 3 * 60;
            case 2:
                return 5 * 60;
            default:
                return 10 * 60;
        }
    }
}
