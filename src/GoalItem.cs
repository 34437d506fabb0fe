using UnityEngine;

/// <summary>
/// One goal row of the stage briefing (PassInfoPanel).
/// </summary>
public class GoalItem : UIElement
{
    private UIText m_Text;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Text = GetElement<UIText>("Text");
    }

    public void SetInfo(string info)
    {
        m_Text.SetText(info);
    }
}
