/*
 * Places the camera at a fixed offset behind and above the running role, both when attached and on
 * every late update, and aims it at a point ahead of the role. It leaves the camera alone while
 * there is no running role.
 */
using UnityEngine;

/// <summary>
/// The camera follows the running role from behind and above, looking ahead of it.
/// </summary>
public class CameraLogicNormal : CameraLogic
{
    private static readonly Vector3 FOLLOW_OFFSET = new Vector3(0f, 4.5f, -7f);
    private static readonly Vector3 LOOK_OFFSET = new Vector3(0f, 1.5f, 6f);

    protected override void OnActive()
    {
        base.OnActive();
        // Snapping on attach means the first frame already frames the role.
        Follow();
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);
        Follow();
    }

    private void Follow()
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (role == null || mCamera == null)
        {
            return;
        }
        Vector3 pos = role.transform.position;
        mCamera.transform.position = pos + FOLLOW_OFFSET;
        // For example, a role at (2, 0, 10) puts the camera at (2, 4.5, 3), looking at (2, 1.5,
        // 16).
        mCamera.transform.LookAt(pos + LOOK_OFFSET);
    }
}
