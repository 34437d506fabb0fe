/*
 * Keeps a sorted list of every role id in the role state table and shows one role at a time, with
 * its idle model and weapon, on a raw image through a RenderIdleUnit. Init fills the list,
 * RefreshOnShowRole builds the render unit and shows the chosen role, and left or right button
 * clicks step through the list with wrap-around. RoleDisplayRelease frees the unit's resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowAndSelectRole
{
    private RenderIdleUnit m_IdlesUnit;
    private Animator m_CharaAni;

    public Animator CharaAni
    {
        get { return m_CharaAni; }
    }

    /// <summary>
    /// Sorted ascending in Init, so left and right browsing follows role id order.
    /// </summary>
    private List<int> m_RoleIdList;
    private int m_OnshowRoleID;

    private UIRawImage m_RawImage;
    /// <summary>
    /// Only records the list and the target image; nothing is drawn until RefreshOnShowRole creates
    /// m_IdlesUnit.
    /// </summary>
    public void Init(UIRawImage rawImage, int onShowRoleID = 0)
    {
        m_RoleIdList = new List<int>();
        m_RawImage = rawImage;
        foreach (var roleState in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            m_RoleIdList.Add(roleState.Key);
        }
        m_RoleIdList.Sort();

        m_OnshowRoleID = onShowRoleID;

    }

    private void RoleDisplayInit()
    {
        // Any earlier unit is released before it is replaced, so repeated refreshes do not keep
        // the old unit's resources.
        if (null != m_IdlesUnit)
        {
            m_IdlesUnit.ReleaseSourse();
        }
        m_IdlesUnit = new RenderIdleUnit(m_RawImage);

        RoleRefresh(m_OnshowRoleID);
    }

    public RenderIdleUnit GetRenderIdleUnit()
    {
        return m_IdlesUnit;
    }

    public void RoleDisplayRelease()
    {
        if (null != m_IdlesUnit)
        {
            m_IdlesUnit.ReleaseSourse();
        }
    }



    public void RefreshOnShowRole(int id)
    {
        m_OnshowRoleID = id;
        // Zero means no choice, so the role currently in use is shown instead.
        if (m_OnshowRoleID == 0)
        {
            m_OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        }
        RoleDisplayInit();
    }
    public void OnSelectRoleClick(GameObject go)
    {
        GameCommand.StopBuyInforVoice();
        // If the shown id is not in the list, nothing matches and the same role is just redrawn.
        // With list 1,2,3: showing 1, BtnLeft wraps to 3; showing 3, BtnRight wraps to 1.
        for (int i = 0, j = m_RoleIdList.Count; i < j; i++)
        {
            if (m_OnshowRoleID == m_RoleIdList[i])
            {
                if (go.name.Equals("BtnLeft"))
                {
                    m_OnshowRoleID = i > 0 ? m_RoleIdList[i - 1] : m_RoleIdList[j - 1];
                }
                if (go.name.Equals("BtnRight"))
                {
                    m_OnshowRoleID = i < j - 1 ? m_RoleIdList[i + 1] : m_RoleIdList[0];
                }
                break;
            }
        }
        RoleRefresh(m_OnshowRoleID);

    }

    public int OnShowRoleID()
    {
        return m_OnshowRoleID;
    }

    /// <summary>
    /// Needs m_IdlesUnit, so RefreshOnShowRole must have run first. Earlier idles are cleared
    /// before the new role is added, so only one model shows.
    /// </summary>
    public void RoleRefresh(int id)
    {
        m_OnshowRoleID = id;

        m_IdlesUnit.ClearIdles(-1.15f);
        m_CharaAni = m_IdlesUnit.AddIdle(id, Vector3.zero);
        m_IdlesUnit.CreateWeapon(m_OnshowRoleID, Vector3.zero);
    }
}
