using UnityEngine;

/// <summary>
/// Base camera behaviour: it moves nothing, and Shake jolts the camera for a short time.
/// </summary>
public class CameraLogic
{
    private const float SHAKE_TIME = 0.3f;
    private const float SHAKE_RANGE = 0.15f;

    protected Camera mCamera;
    private float mShakeTime = 0f;
    private Vector3 mShakeOffset = Vector3.zero;

    public void Attach(Camera camera)
    {
        mCamera = camera;
        mShakeTime = 0f;
        mShakeOffset = Vector3.zero;
        OnActive();
    }

    /// <summary>
    /// Starts (or restarts) a short shake.
    /// </summary>
    public void Shake()
    {
        mShakeTime = SHAKE_TIME;
    }

    public void LateUpdate(float deltaTime)
    {
        if (mCamera == null)
        {
            return;
        }
        Transform t = mCamera.transform;
        t.position -= mShakeOffset;
        mShakeOffset = Vector3.zero;
        OnLateUpdate(deltaTime);
        if (mShakeTime > 0f)
        {
            mShakeTime -= deltaTime;
            mShakeOffset = new Vector3(Random.Range(-SHAKE_RANGE, SHAKE_RANGE), Random.Range(-SHAKE_RANGE, SHAKE_RANGE), 0f);
            t.position += mShakeOffset;
        }
    }

    protected virtual void OnActive()
    {
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }
}
