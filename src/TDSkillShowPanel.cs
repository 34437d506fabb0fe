using UnityEngine;
using System;

/// <summary>
/// Showcase of a role's weapon skill: weapon and skill name, description and icon, seen through
/// the showcase camera. Closing it lets the equipment page show its play button again.
/// </summary>
public class TDSkillShowPanel : UIBoxBase
{
    /// <summary>
    /// The showcase camera; the quit dialog turns it off while it is open.
    /// </summary>
    public Camera m_Camera;

    private UIText m_Name;
    private UIText m_SkillName;
    private UIText m_Des;
    private UIImage m_Icon;
    private Action m_OnClose;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        m_Name = GetElement<UIText>("Content/Name");
        m_SkillName = GetElement<UIText>("Content/SkillName");
        m_Des = GetElement<UIText>("Content/Des");
        m_Icon = GetElement<UIImage>("Content/Icon");
        if (m_Camera == null)
        {
            m_Camera = transform.Find("Camera").GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Shows the skill of the role's weapon. onClose runs once when the showcase is closed.
    /// </summary>
    public void UIShow(int roleId, Action onClose = null)
    {
        m_OnClose = onClose;
        int weaponId = ConfigDataT<TDRoleData>.dataMap[roleId].weaponId;
        TDEquipmentData weapon = ConfigDataT<TDEquipmentData>.dataMap[weaponId];
        m_Name.SetText(weapon.Name);
        m_SkillName.SetText(weapon.SkillName);
        if (ConfigDataT<TDRoleSkill>.dataMap.ContainsKey(weapon.SkillID))
            m_Des.SetText(ConfigDataT<TDRoleSkill>.dataMap[weapon.SkillID].tips);
        else
            m_Des.SetText(weapon.Des1);
        m_Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/icon_{0}", weapon.SkillID)));
        m_Camera.gameObject.SetActive(true);
    }

    protected override void OnHide()
    {
        base.OnHide();
        m_Camera.gameObject.SetActive(false);

        TDEquipmentPanel equipment = GameStateManager.Instance.pCurrentGS.GetUIPage<TDEquipmentPanel>();
        if (equipment != null && equipment.pIsShow)
        {
            equipment.NoBuyPanelMovieEnd();
        }
        Action onClose = m_OnClose;
        m_OnClose = null;
        if (onClose != null)
        {
            onClose();
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
    }
}
