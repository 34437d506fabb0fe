using UnityEngine;

/// <summary>
/// Shown while a scene loads: a progress bar and its percentage.
/// </summary>
public class TDLoadingPanel : UIBoxBase
{
    private UISlider m_Slider;
    private UIText m_Text;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Slider = transform.Find("Slider").GetComponent<UISlider>();
        m_Text = GetElement<UIText>("Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
        SetProgress(0);
    }

    /// <summary>
    /// Shows the load progress, 0 to 100.
    /// </summary>
    public void SetProgress(int percent)
    {
        percent = Mathf.Clamp(percent, 0, 100);
        m_Slider.SetValue(percent / 100f);
        m_Text.SetText(string.Format("{0}%", percent));
    }
}
