/*
 * Shows a confirm dialog offering a role's weapon. SetStateData receives the weapon and role IDs.
 * OnShow fills in the icon, names, max level and cooldown reduction from the equipment config, and
 * sets the title and button text from SystemCaller flags. Confirm starts a payment order keyed by
 * role ID and closes without waiting for the result.
 */
using UnityEngine;
using DG.Tweening;
using EnumDataDef;

/// <summary>
/// Weapon ID drives config lookups; role ID drives the payment order and the skill panel.
/// </summary>
public class TDBuyWeaponData {
    public int weaponID;
    public int roleID;

    public TDBuyWeaponData(int _weaponID, int _roleID) {
        weaponID = _weaponID;
        roleID = _roleID;
    }
}

public class TDBuyWeaponPanel : UIBoxBase {
    private UIImage m_WeaponIcon;
    private UIImage m_WeaponSkillIcon;
    private UIText m_WeaponName;
    private UIText m_WeaponSkillName;
    private UIText m_WeaponLv;
    private UIText m_Des;
    private UIText m_DesValue;
    private UIButton m_BtnCancel;
    private UIButton m_BtnConfirm;
    private UIText m_Title;

    private int m_WeaponID;
    private int m_RoleID;

    private UIText m_ConfrimBtnText;

    protected override void OnCreate() {
        base.OnCreate ();
        m_WeaponIcon = GetElement<UIImage> ("Icon");
        m_WeaponSkillIcon = GetElement<UIImage> ("SkillIcon/Image");
        m_WeaponName = GetElement<UIText> ("Name");
        m_WeaponSkillName = GetElement<UIText> ("SkillIcon/Name");
        m_WeaponLv = GetElement<UIText> ("Level");

        m_Des = GetElement<UIText> ("Des");
        m_Title = GetElement<UIText> ("Title");
        m_BtnCancel = GetElement<UIButton> ("BtnCancel");
        m_BtnCancel.OnBindEventClick (OnBtnCancelClick);
        m_BtnConfirm = GetElement<UIButton> ("BtnConfirm");
        m_BtnConfirm.OnBindEventClick (OnBtnConfirmClick);
        GetElement<UIButton> ("SkillIcon").OnBindEventClick (ShowSkill);

        m_ConfrimBtnText = GetElement<UIText> ("BtnConfirm/Text");
    }

    /// <summary>
    /// Anything other than TDBuyWeaponData makes the cast throw; null passes the cast and keeps the
    /// previous IDs.
    /// </summary>
    public override void SetStateData (object data, UIBoxBase prePanel = null) {
        base.SetStateData (data, prePanel);

        TDBuyWeaponData weaponData = (TDBuyWeaponData)data;
        if (weaponData != null) {
            m_WeaponID = weaponData.weaponID;
            m_RoleID = weaponData.roleID;
        }
    }

    protected override void OnShow() {
        base.OnShow ();

        RoleDataHandle _data = DataCenter.Instance.RoleDataHandle;
        int level = ConfigDataT<TDEquipmentData>.dataMap [m_WeaponID].MaxLevel;
        // Attribute row for the weapon at max level: if EquipmentIdWithLevel returns 5000 and
        // MaxLevel is 10, row 5009 is read.
        int nowLevelID = _data.EquipmentIdWithLevel(m_WeaponID) + level -1;

        m_WeaponIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/{0}",m_WeaponID)));
        m_WeaponSkillIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/{0}",ConfigDataT<TDEquipmentData>.dataMap [m_WeaponID].SkillID)));
        m_WeaponName.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_WeaponID].Name);
        m_WeaponSkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_WeaponID].SkillName);
        m_WeaponLv.SetText (string.Format("({0}级)",level));

        // CD is a fraction shown as a percent; for example, 0.2 displays as 20.
        m_Des.SetText (string.Format ("技能冷却时间-{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [nowLevelID].CD * 100));
        //1，IOS审核时"立即购买"需更改为"立即领取"，Google Play审核时"立即购买"需更改为"立即选购"
        if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1) {
            m_ConfrimBtnText.SetText("立即领取");
        } else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2) {
            m_ConfrimBtnText.SetText("立即选购");
        } else {
            m_ConfrimBtnText.SetText("立即购买");
        }
        // When OSneeds_Function returns 1, the title names the weapon in a smaller font instead of
        // using the generic title.
        if(SingletonNoMono<SystemCaller>.Instance.OSneeds_Function() == 1){
            m_Title.SetText(string.Format("解锁{0}",ConfigDataT<TDEquipmentData>.dataMap [m_WeaponID].Name));
            m_Title.board.fontSize = 20;
        }else{
            m_Title.SetText("绝世神器");
            m_Title.board.fontSize = 30;
        }
    }

    protected override void OnHide() {
        base.OnHide ();
    }

    private void OnBtnCancelClick(GameObject go) {
        Umeng.Analytics.Event ("buy_weapon_panel_cancel");
        Hide ();
    }

    /// <summary>
    /// Uses the same role-keyed order as TDBuyRolePanel's equipment branch, then hides immediately.
    /// </summary>
    private void OnBtnConfirmClick(GameObject go) {
        Umeng.Analytics.Event ("buy_weapon_panel_confirm");

        UICommunicator.instance.PayOrder(m_RoleID, null, null);
        Hide ();
    }

    /// <summary>
    /// The skill panel is keyed by role ID, not weapon ID.
    /// </summary>
    private void ShowSkill(GameObject go) {
        TDSkillShowPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel> ();
        if(panel != null) {
            panel.Show ();
            panel.UIShow (m_RoleID,null);
        }
    }
}
