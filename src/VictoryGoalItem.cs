using UnityEngine;

/// <summary>
/// One goal row of the old win screen (VictoryPanel): its text and whether it was reached.
/// </summary>
public class VictoryGoalItem : UIElement
{
    private UIText m_Text;
    private Transform m_Reach;
    private Transform m_UnReach;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Text = GetElement<UIText>("Text");
        m_Reach = transform.Find("Reach");
        m_UnReach = transform.Find("UnReach");
    }

    public void SetGoalReach(bool reach)
    {
        m_Reach.gameObject.SetActive(reach);
        m_UnReach.gameObject.SetActive(!reach);
    }

    public void SetInfo(string info)
    {
        m_Text.SetText(info);
    }
}
