/// <summary>
/// Guide step 16: press start on the fourth pass.
/// </summary>
public class GuidStep16Start4thPass : GuideBase
{
    private UIButton mButton;

    public GuidStep16Start4thPass(UIButton button)
    {
        GuideID = 16;
        GroupID = 4;
        NextGuideID = 17;
        mButton = button;
    }

    public override void Start()
    {
        base.Start();
        GuideButton(mButton);
    }

    public override void Finished()
    {
        HidePanel<GuidePanel>();
        base.Finished();
    }
}
