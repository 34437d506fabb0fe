/// <summary>
/// Holds the main camera object; after each level load it takes (or makes) the scene's main camera.
/// </summary>
public class CameraManager : SystemBase
{
    private static object mLock = new object();
    private static CameraManager mInstance = null;

    public static CameraManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CameraManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// No code in this class replaces this object; only the camera it finds changes across level
    /// loads.
    /// </summary>
    private MainCameraObject mMainCamera = new MainCameraObject();

    public MainCameraObject pMainCamera { get { return mMainCamera; } }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        mMainCamera.FindOrCreateCamera();
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        // The camera is looked up again after every level load, because the new scene may bring
        // its own camera.
        mMainCamera.FindOrCreateCamera();
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        // Camera follow and shake run from the system's late update through this object.
        mMainCamera.LateUpdate(deltaTime);
    }
}
