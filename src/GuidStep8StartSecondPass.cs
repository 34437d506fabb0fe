/// <summary>
/// Guide step 8: press start on the second pass.
/// </summary>
public class GuidStep8StartSecondPass : GuideBase
{
    public GuidStep8StartSecondPass(UIButton button)
    {
        GuideID = 8;
        GroupID = 2;
        NextGuideID = 9;
        mButton = button;
    }
}
