using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows role models ("Prefabs/Characters/{id}") in a UIRawImage: the models stand in front of a
/// render-texture camera from RenderTextureManager, on its layer 12.
/// </summary>
public class RenderIdleUnit
{
    private const string ROLE_PATH = "Prefabs/Characters/{0}";
    private const string WEAPON_PATH = "Prefabs/Weapons/{0}/{1}";
    private const int TEX_SIZE = 512;
    private const int RENDER_LAYER = 12;
    private const float MODEL_DISTANCE = 5f;

    private RenderTexObj mRenderTexObj = null;
    private UIRawImage mRawImage = null;
    private List<GameObject> mIdles = new List<GameObject>();
    private float mHeight = 0f;

    public RenderIdleUnit(UIRawImage rawImage)
    {
        mRawImage = rawImage;
        mRenderTexObj = RenderTextureManager.Instance.CreateRenderTexObjectForUI(TEX_SIZE, TEX_SIZE);
        if (mRawImage != null && mRawImage.rawImage != null)
        {
            mRawImage.SetTexture(pTexture);
        }
    }

    public RenderTexObj pRenderTexObj { get { return mRenderTexObj; } }

    public Texture pTexture
    {
        get { return mRenderTexObj == null ? null : mRenderTexObj.pRenderTexture; }
    }

    /// <summary>
    /// Removes every model; the next ones stand at this height in front of the camera.
    /// </summary>
    public void ClearIdles(float height)
    {
        mHeight = height;
        for (int i = 0; i < mIdles.Count; i++)
        {
            if (mIdles[i] != null)
            {
                Object.Destroy(mIdles[i]);
            }
        }
        mIdles.Clear();
    }

    /// <summary>
    /// Adds the role's model, offset from its standing point, facing the camera; returns its
    /// Animator (null when the model has none or is missing).
    /// </summary>
    public Animator AddIdle(int roleId, Vector3 offset)
    {
        if (mRenderTexObj == null || mRenderTexObj.pCamera == null)
        {
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>(string.Format(ROLE_PATH, roleId));
        if (prefab == null)
        {
            return null;
        }
        GameObject model = Object.Instantiate(prefab);
        model.name = roleId.ToString();
        model.transform.SetParent(mRenderTexObj.pCamera.transform, false);
        model.transform.localPosition = new Vector3(0f, mHeight, MODEL_DISTANCE) + offset;
        model.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        model.transform.localScale = Vector3.one;
        SetLayer(model.transform, RENDER_LAYER);
        mIdles.Add(model);
        return model.GetComponent<Animator>();
    }

    /// <summary>
    /// Puts the role's current weapon ("Prefabs/Weapons/{role}/{weapon state}") on the weapon
    /// mount of the last model of that role.
    /// </summary>
    public void CreateWeapon(int roleId, Vector3 offset)
    {
        GameObject model = null;
        for (int i = mIdles.Count - 1; i >= 0; i--)
        {
            if (mIdles[i] != null && mIdles[i].name == roleId.ToString())
            {
                model = mIdles[i];
                break;
            }
        }
        if (model == null)
        {
            return;
        }
        int weaponState;
        if (!DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic.TryGetValue(roleId, out weaponState))
        {
            return;
        }
        PlayerEquipBinder binder = model.GetComponent<PlayerEquipBinder>();
        Transform mount = (binder != null && binder.firstEquipTransform != null) ? binder.firstEquipTransform : model.transform;
        if (binder != null)
        {
            binder.ClearWeaponTransforn();
        }
        GameObject prefab = Resources.Load<GameObject>(string.Format(WEAPON_PATH, roleId, weaponState));
        if (prefab == null)
        {
            return;
        }
        GameObject weapon = Object.Instantiate(prefab);
        weapon.transform.SetParent(mount, false);
        weapon.transform.localPosition = offset;
        weapon.transform.localRotation = Quaternion.identity;
        weapon.transform.localScale = Vector3.one;
        SetLayer(weapon.transform, RENDER_LAYER);
    }

    /// <summary>
    /// Removes the models and gives the render texture and its camera back.
    /// </summary>
    public void ReleaseSourse()
    {
        ClearIdles(mHeight);
        if (mRenderTexObj != null)
        {
            RenderTextureManager.Instance.DestroyRenderObj(mRenderTexObj.pId);
            mRenderTexObj = null;
        }
        if (mRawImage != null && mRawImage.rawImage != null)
        {
            mRawImage.SetTexture(null);
        }
    }

    private static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i), layer);
        }
    }
}
