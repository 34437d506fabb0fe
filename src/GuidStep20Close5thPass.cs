/// <summary>
/// Guide step 20: close the victory screen of the fifth pass.
/// </summary>
public class GuidStep20Close5thPass : GuideBase
{
    public GuidStep20Close5thPass(UIButton button)
    {
        GuideID = 20;
        GroupID = 5;
        NextGuideID = 0;
        mButton = button;
    }
}
