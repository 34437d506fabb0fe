/// <summary>
/// Guide step 12: press the role upgrade button.
/// </summary>
public class GuidStep12GrowCharacter : GuideBase
{
    public GuidStep12GrowCharacter(UIButton button)
    {
        GuideID = 12;
        GroupID = 3;
        NextGuideID = 13;
        mButton = button;
    }
}
