using UnityEngine;

/// <summary>
/// Creates and holds the running role: one at a time, from the prefab "Prefabs/Characters/{id}".
/// </summary>
public class RoleService : SystemBase
{
    private const string ROLE_PATH = "Prefabs/Characters/{0}";

    private static object mLock = new object();
    private static RoleService mInstance = null;

    public static RoleService Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new RoleService();
                }
                return mInstance;
            }
        }
    }

    private Role mRole = null;

    /// <summary>
    /// Replaces the running role with a new one of this id; null when the prefab is missing.
    /// </summary>
    public Role CreateRole(int roleId)
    {
        ClearRole();

        GameObject prefab = Resources.Load<GameObject>(string.Format(ROLE_PATH, roleId));
        if (prefab == null)
        {
            Logger.Error("Missing role prefab " + roleId);
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        if (go == null)
        {
            return null;
        }
        go.name = roleId.ToString();
        go.transform.position = Vector3.zero;
        go.transform.rotation = Quaternion.identity;

        Role role = go.GetComponent<Role>();
        if (role == null)
        {
            role = go.AddComponent<Role>();
        }
        mRole = role;
        return mRole;
    }

    /// <summary>
    /// The role that runs the bonus stage: the current role.
    /// </summary>
    public Role CreateRobot()
    {
        return CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
    }

    /// <summary>
    /// The running role, or null when there is none (or it was destroyed).
    /// </summary>
    public Role GetRunningRole()
    {
        if (mRole == null)
        {
            mRole = null;
            return null;
        }
        return mRole;
    }

    /// <summary>
    /// Destroys the running role, if any.
    /// </summary>
    public void ClearRole()
    {
        if (mRole != null)
        {
            Object.Destroy(mRole.gameObject);
        }
        mRole = null;
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        ClearRole();
    }
}
