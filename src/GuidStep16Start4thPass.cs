/// <summary>
/// Guide step 16: press start on the fourth pass.
/// </summary>
public class GuidStep16Start4thPass : GuideBase
{
    public GuidStep16Start4thPass(UIButton button)
    {
        GuideID = 16;
        GroupID = 4;
        NextGuideID = 17;
        mButton = button;
    }
}
