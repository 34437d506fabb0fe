/// <summary>
/// Guide step 9: close the victory screen of the second pass.
/// </summary>
public class GuidStep9CloseSeconPass : GuideBase
{
    public GuidStep9CloseSeconPass(UIButton button)
    {
        GuideID = 9;
        GroupID = 2;
        NextGuideID = 0;
        mButton = button;
    }
}
