/*
 * UI entry for one weapon id. Clicking it clears the weapons on the preview character seen by
 * targetIdleUnit's camera and mounts a new instance on the first mount. It also mounts one on the
 * second mount when the owner id is 4101. The prefab is chosen by the weapon id and the level
 * stored for that id.
 */
using UnityEngine;
using DG.Tweening;

public class WeaponItem : UIElement
{
    public int id;                     //Key
    public int OnRoleId;               //所有者
    public UIText Name;                //名称UIText
    private UIButton weaponButton;     //点击button
    public RenderIdleUnit targetIdleUnit;
    protected override void OnCreate()
    {
        Name = this.GetElement<UIText>("Text");
        weaponButton = this.GetComponent<UIButton>();
        // Requires a UIButton on this same object; assigning onClick replaces any handler set
        // earlier.
        EventTriggerListener.Get(weaponButton.gameObject).onClick = WeaponOnClick;
    }

    //点击武器，将镜头中Role的武器替换
    private void WeaponOnClick(GameObject go)
    {
        //将之前的武器全部清除
        targetIdleUnit.pRenderTexObj.pCamera.GetComponentInChildren<PlayerEquipBinder>().ClearWeaponTransforn();
        PlayerEquipBinder binder = targetIdleUnit.pRenderTexObj.pCamera.GetComponentInChildren<PlayerEquipBinder>();
        CreateWeapon(binder.firstEquipTransform);
        if (OnRoleId.Equals(4101))
        {
            CreateWeapon(binder.secondEquipTransform);
        }
    }

    //生产武器
    private void CreateWeapon(Transform mountPoint)
    {
        GameObject ZBOBJ = null;
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
        int ZQLv = roleDataHandle.RoleWeaponStateDic[id];
        // The path is the id followed by the level, so id 3 at level 2 loads Prefabs/Weapons/3/2.
        ResGameObject res = ObjectLoader.LoadGameObject(string.Format("Prefabs/Weapons/{0}/{1}", id, ZQLv), true);
        if (res != null)
        {
            ZBOBJ = GameObject.Instantiate(res.pPrefab);
            res.Destroy();
        }


        if (ZBOBJ != null)
        {
            // Setting the parent keeps the world pose, so the local values are reset to place the
            // weapon exactly on the mount.
            ZBOBJ.transform.parent = mountPoint;
            ZBOBJ.transform.localPosition = Vector3.zero;
            ZBOBJ.transform.localRotation = Quaternion.Euler(0, 0, 0);
            ZBOBJ.transform.localScale = Vector3.one;
        }
    }


}
