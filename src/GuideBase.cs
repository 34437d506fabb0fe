/// <summary>
/// One guide step, run by GuideManager: Start shows it, OnUpdate runs each frame, and Finished
/// records it in PlayerData.FinishedGuides; the last step of a group (NextGuideID 0) also marks
/// its group done in PlayerData.GuideGroup.
/// </summary>
public class GuideBase
{
    public int GuideID;
    public int GroupID;
    public int NextGuideID;
    protected Timer mTimer;
    /// <summary>The button a one-button step points at; its click finishes the step.</summary>
    protected UIButton mButton;

    public bool pIsFinished { get; private set; }

    public virtual void Start()
    {
        if (mButton != null)
        {
            GuideButton(mButton);
        }
    }

    public void Update(float deltaTime)
    {
        if (!pIsFinished)
        {
            OnUpdate(deltaTime);
        }
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    public virtual void Finished()
    {
        if (mButton != null)
        {
            HidePanel<GuidePanel>();
        }
        pIsFinished = true;
        mTimer = null;
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (!pd.FinishedGuides.Contains(GuideID))
        {
            pd.FinishedGuides.Add(GuideID);
        }
        if (NextGuideID <= 0 && GroupID > 0)
        {
            pd.GuideGroup[GroupID] = 1;
        }
        DataCenter.Instance.PlayerData = pd;
        GuideManager.Instance.OnGuideFinished(this);
    }

    /// <summary>
    /// Creates (when needed) and shows the page.
    /// </summary>
    protected T ShowPanel<T>() where T : UIBoxBase
    {
        T panel = UIManager.Instance.CreateAndGetUIPage<T>();
        if (panel != null)
        {
            panel.Show();
        }
        return panel;
    }

    protected void HidePanel<T>() where T : UIBoxBase
    {
        T panel = UIManager.Instance.GetUIPage<T>();
        if (panel != null)
        {
            panel.Hide();
        }
    }

    /// <summary>
    /// Shows the guide panel pointing at the button; the click finishes this step.
    /// </summary>
    protected void GuideButton(UIButton button)
    {
        GuidePanel panel = ShowPanel<GuidePanel>();
        if (panel == null || button == null)
        {
            Finished();
            return;
        }
        panel.ShowStep(button.gameObject, Finished);
    }
}
