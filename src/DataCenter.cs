/// <summary>
/// Holds the player's data. Each getter gives the same live object every time, so a caller may
/// change it without setting it back; a set keeps the object, saves it and tells the watchers.
/// </summary>
public class DataCenter
{
    private static DataCenter mInstance;

    public static DataCenter Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Stored before loading, so a call made while loading sees this instance.
                mInstance = new DataCenter();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private PlayerData mPlayerData;
    private PassDataHandle mPassData;
    private RoleDataHandle mRoleDataHandle;

    /// <summary>
    /// Set when a boss taunts on an early pass; read by the guide.
    /// </summary>
    public bool IsBossComeUp;

    private DataCenter()
    {
    }

    /// <summary>
    /// Reads the save file (or writes the defaults), then builds the handles from it.
    /// </summary>
    private void Load()
    {
        SystemConfig.LoadConfig();
        mPlayerData = new PlayerData();
        mPassData = new PassDataHandle();
        mRoleDataHandle = new RoleDataHandle();
    }

    public PlayerData PlayerData
    {
        get { return mPlayerData; }
        set
        {
            if (value == null)
            {
                return;
            }
            mPlayerData = value;
            mPlayerData.SaveConfigData();
            SingletonNoMono<BindingWatcher>.Instance.Notify(BindingDataBase.ClassType.PlayeData, mPlayerData);
        }
    }

    public PassDataHandle PassData
    {
        get { return mPassData; }
        set
        {
            if (value == null)
            {
                return;
            }
            mPassData = value;
            mPassData.SaveConfigData();
        }
    }

    public RoleDataHandle RoleDataHandle
    {
        get { return mRoleDataHandle; }
        set
        {
            if (value == null)
            {
                return;
            }
            mRoleDataHandle = value;
            mRoleDataHandle.SaveConfigData();
            SingletonNoMono<BindingWatcher>.Instance.Notify(BindingDataBase.ClassType.RoleDataHandle, mRoleDataHandle);
        }
    }
}
