using UnityEngine;

/// <summary>
/// The scene's main camera and the camera logic that moves it. The camera is found (or made) again
/// after every level load.
/// </summary>
public class MainCameraObject
{
    private const string MAIN_CAMERA_TAG = "MainCamera";
    private const string MAIN_CAMERA_NAME = "Main Camera";

    private Camera mCamera = null;
    private CameraLogic mCameraLogic = null;

    public Camera pCamera { get { return mCamera; } }
    public CameraLogic pCameraLogic { get { return mCameraLogic; } }

    public MainCameraObject()
    {
        mCameraLogic = CreateLogic(ECamLogicType.Static);
    }

    /// <summary>
    /// Takes the scene's camera tagged MainCamera, or makes one when the scene has none, and runs
    /// the logic of a level (Normal: follow the role) until a state attaches another.
    /// </summary>
    public void FindOrCreateCamera()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            GameObject go = new GameObject(MAIN_CAMERA_NAME);
            go.tag = MAIN_CAMERA_TAG;
            cam = go.AddComponent<Camera>();
        }
        mCamera = cam;
        AttachCameraLogic(ECamLogicType.Normal);
    }

    /// <summary>
    /// Runs a new logic of this type.
    /// </summary>
    public void AttachCameraLogic(ECamLogicType type)
    {
        mCameraLogic = CreateLogic(type);
        mCameraLogic.Attach(mCamera);
    }

    /// <summary>
    /// Replaces the logic with a fresh one of this type.
    /// </summary>
    public void ResetLogic(ECamLogicType type)
    {
        AttachCameraLogic(type);
    }

    /// <summary>
    /// Turns the camera back on and starts the current logic again (it snaps to its target).
    /// </summary>
    public void ReActiveCurrentLogic()
    {
        if (mCamera != null)
        {
            mCamera.enabled = true;
        }
        mCameraLogic.Attach(mCamera);
    }

    public void LateUpdate(float deltaTime)
    {
        mCameraLogic.LateUpdate(deltaTime);
    }

    private static CameraLogic CreateLogic(ECamLogicType type)
    {
        switch (type)
        {
            case ECamLogicType.Normal:
                return new CameraLogicNormal();
            default:
                return new CameraLogicStatic();
        }
    }
}
