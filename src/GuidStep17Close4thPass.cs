/// <summary>
/// Guide step 17: close the victory screen of the fourth pass.
/// </summary>
public class GuidStep17Close4thPass : GuideBase
{
    public GuidStep17Close4thPass(UIButton button)
    {
        GuideID = 17;
        GroupID = 4;
        NextGuideID = 0;
        mButton = button;
    }
}
