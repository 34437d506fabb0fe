/// <summary>
/// Guide step 12: press the role upgrade button.
/// </summary>
public class GuidStep12GrowCharacter : GuideBase
{
    private UIButton mButton;

    public GuidStep12GrowCharacter(UIButton button)
    {
        GuideID = 12;
        GroupID = 3;
        NextGuideID = 13;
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
