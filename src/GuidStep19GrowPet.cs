/// <summary>
/// Guide step 19: press the pet upgrade button.
/// </summary>
public class GuidStep19GrowPet : GuideBase
{
    public GuidStep19GrowPet(UIButton button)
    {
        GuideID = 19;
        GroupID = 5;
        NextGuideID = 20;
        mButton = button;
    }
}
