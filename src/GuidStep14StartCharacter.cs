/// <summary>
/// Guide step 14: press the arrow button until the role to recruit shows, then the role button,
/// then start.
/// </summary>
public class GuidStep14StartCharacter : GuideBase
{
    private UIButton mArrowBtn;
    private UIButtonDot mRoleBtn;
    private UIButton mBeginBtn;
    private int mArrowCount;

    public GuidStep14StartCharacter(UIButton arrowBtn, UIButtonDot roleBtn, UIButton beginBtn, int arrowCount)
    {
        GuideID = 14;
        GroupID = 4;
        NextGuideID = 16;
        mArrowBtn = arrowBtn;
        mRoleBtn = roleBtn;
        mBeginBtn = beginBtn;
        mArrowCount = arrowCount;
    }

    public override void Start()
    {
        base.Start();
        NextPress();
    }

    public override void Finished()
    {
        HidePanel<GuidePanel>();
        base.Finished();
    }

    // Points at the next button of the sequence; after the start button the step is done.
    private void NextPress()
    {
        GuidePanel panel = ShowPanel<GuidePanel>();
        if (panel == null)
        {
            Finished();
            return;
        }
        if (mArrowCount > 0 && mArrowBtn != null)
        {
            mArrowCount--;
            panel.ShowStep(mArrowBtn.gameObject, NextPress);
        }
        else if (mRoleBtn != null)
        {
            UIButtonDot roleBtn = mRoleBtn;
            mRoleBtn = null;
            panel.ShowStep(roleBtn.gameObject, NextPress);
        }
        else if (mBeginBtn != null)
        {
            panel.ShowStep(mBeginBtn.gameObject, Finished);
        }
        else
        {
            Finished();
        }
    }
}
