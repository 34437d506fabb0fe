using UnityEngine;

/// <summary>
/// The far background of a level ("Prefabs/GameScene/Environment/Background/{name}"), kept at a
/// fixed distance ahead of the main camera.
/// </summary>
public class GameBackgroundControl : ObjectBase
{
    private const string BACKGROUND_PATH = "Prefabs/GameScene/Environment/Background/{0}";
    private static readonly Vector3 CAMERA_OFFSET = new Vector3(0f, 0f, 300f);

    private ResGameObject mBackground = null;

    /// <summary>
    /// Replaces the background with the named one; an empty name leaves none.
    /// </summary>
    public void CreateBackground(string name)
    {
        ReleaseBackground();
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        mBackground = ObjectLoader.LoadGameObject(string.Format(BACKGROUND_PATH, name), true);
        if (mBackground == null)
        {
            Logger.Error("Missing background " + name);
        }
        else
        {
            Follow();
        }
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);
        Follow();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseBackground();
    }

    private void Follow()
    {
        if (mBackground == null || mBackground.pGameObject == null)
        {
            return;
        }
        Camera cam = CameraManager.Instance.pMainCamera.pCamera;
        if (cam == null)
        {
            return;
        }
        Vector3 pos = cam.transform.position + CAMERA_OFFSET;
        pos.x = 0f;
        mBackground.pGameObject.transform.position = pos;
    }

    private void ReleaseBackground()
    {
        if (mBackground != null)
        {
            mBackground.Destroy();
            mBackground = null;
        }
    }
}
