/// <summary>
/// Guide step 13: close the victory screen of the third pass.
/// </summary>
public class GuidStep13CloseThirdPass : GuideBase
{
    public GuidStep13CloseThirdPass(UIButton button)
    {
        GuideID = 13;
        GroupID = 3;
        NextGuideID = 0;
        mButton = button;
    }
}
