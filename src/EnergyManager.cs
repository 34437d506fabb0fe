using System;
using System.Globalization;

/// <summary>
/// Energy (prop 60000): the start value, the cost of a level (TDGameGlobalData.energyPassConsume),
/// the energy gift pack, and recovery: one point every energyEachRecoverTime seconds up to
/// energyStartValue, counted from LocalSetting.EngeryTime (so it also runs while the game is shut).
/// </summary>
public class EnergyManager : SystemBase
{
    private const int ENERGY_PROP_ID = 60000;
    private const int ENERGY_GIFT_ID = 9;

    private static object mLock = new object();
    private static EnergyManager mInstance = null;

    public static EnergyManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EnergyManager();
                }
                return mInstance;
            }
        }
    }

    private float mCheckTime = 0f;
    private bool mTimeRead = false;
    private DateTime mEnergyTime;

    /// <summary>
    /// Energy of a new save. Called while the save is being built, so it reads only global data.
    /// </summary>
    public int EneryInit()
    {
        return TDGameGlobalData.Instance.energyStartValue;
    }

    /// <summary>
    /// True when the energy covers one level.
    /// </summary>
    public bool EneryEnough()
    {
        int energy;
        DataCenter.Instance.PlayerData.TDPropDataInfo.TryGetValue(ENERGY_PROP_ID, out energy);
        return energy >= TDGameGlobalData.Instance.energyPassConsume;
    }

    /// <summary>
    /// Spends one level's energy and starts the current pass; opens the energy pack when short.
    /// </summary>
    public void EneryPassInfoAction()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (pd.MinusProp(ENERGY_PROP_ID, TDGameGlobalData.Instance.energyPassConsume))
        {
            pd.SaveConfigData();
            GameStateManager.Instance.ChangeGS<GSGame>();
        }
        else
        {
            EnergyPackageShow();
        }
    }

    /// <summary>
    /// Restart from the pause panel: time resumes, then as EneryPassInfoAction.
    /// </summary>
    public void EneryPauseAction()
    {
        TimeManager.Instance.GameResume();
        EneryPassInfoAction();
    }

    /// <summary>
    /// Opens the energy gift pack.
    /// </summary>
    public void EnergyPackageShow()
    {
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(new TDGiftPanelData(ENERGY_GIFT_ID));
        if (panel != null)
        {
            panel.Show();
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
        Recover();
    }

    private void Recover()
    {
        int each = TDGameGlobalData.Instance.energyEachRecoverTime;
        int max = TDGameGlobalData.Instance.energyStartValue;
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (each <= 0 || pd == null || pd.TDPropDataInfo == null)
        {
            return;
        }
        DateTime now = DateTime.Now;
        if (!mTimeRead)
        {
            mEnergyTime = ReadEnergyTime(now);
            mTimeRead = true;
        }

        int energy;
        pd.TDPropDataInfo.TryGetValue(ENERGY_PROP_ID, out energy);
        if (energy >= max)
        {
            // Full: the next point is counted from the moment energy drops.
            SetEnergyTime(now);
            return;
        }
        int points = (int)((now - mEnergyTime).TotalSeconds / each);
        if (points <= 0)
        {
            return;
        }
        if (points >= max - energy)
        {
            points = max - energy;
            SetEnergyTime(now);
        }
        else
        {
            SetEnergyTime(mEnergyTime.AddSeconds(points * each));
        }
        pd.AddProp(ENERGY_PROP_ID, points);
    }

    private static DateTime ReadEnergyTime(DateTime now)
    {
        string text = SystemConfig.Instance.EngeryTime;
        DateTime time;
        if (!string.IsNullOrEmpty(text)
            && (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time)
                || DateTime.TryParse(text, out time)))
        {
            return time > now ? now : time;
        }
        return now;
    }

    private void SetEnergyTime(DateTime time)
    {
        if (time == mEnergyTime)
        {
            return;
        }
        mEnergyTime = time;
        SystemConfig.Instance.EngeryTime = time.ToString("o", CultureInfo.InvariantCulture);
    }
}
