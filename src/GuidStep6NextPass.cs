/// <summary>
/// Guide step 6: after the first pass, press the next-pass button.
/// </summary>
public class GuidStep6NextPass : GuideBase
{
    public GuidStep6NextPass(UIButton button)
    {
        GuideID = 6;
        GroupID = 1;
        NextGuideID = 0;
        mButton = button;
    }
}
