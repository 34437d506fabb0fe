/// <summary>
/// Guide step 19: press the pet upgrade button.
/// </summary>
public class GuidStep19GrowPet : GuideBase
{
    private UIButton mButton;

    public GuidStep19GrowPet(UIButton button)
    {
        GuideID = 19;
        GroupID = 5;
        NextGuideID = 20;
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
