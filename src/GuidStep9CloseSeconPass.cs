/// <summary>
/// Guide step 9: close the victory screen of the second pass.
/// </summary>
public class GuidStep9CloseSeconPass : GuideBase
{
    private UIButton mButton;

    public GuidStep9CloseSeconPass(UIButton button)
    {
        GuideID = 9;
        GroupID = 2;
        NextGuideID = 0;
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
