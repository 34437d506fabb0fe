/// <summary>
/// Guide step 18: open the pet screen.
/// </summary>
public class GuidStep18StartPet : GuideBase
{
    public GuidStep18StartPet(UIButton button)
    {
        GuideID = 18;
        GroupID = 5;
        NextGuideID = 19;
        mButton = button;
    }
}
