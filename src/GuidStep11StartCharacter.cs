/// <summary>
/// Guide step 11: open the role screen.
/// </summary>
public class GuidStep11StartCharacter : GuideBase
{
    public GuidStep11StartCharacter(UIButton button)
    {
        GuideID = 11;
        GroupID = 3;
        NextGuideID = 12;
        mButton = button;
    }
}
