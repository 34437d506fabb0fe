/// <summary>
/// Guide step 13: close the victory screen of the third pass.
/// </summary>
public class GuidStep13CloseThirdPass : GuideBase
{
    private UIButton mButton;

    public GuidStep13CloseThirdPass(UIButton button)
    {
        GuideID = 13;
        GroupID = 3;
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
