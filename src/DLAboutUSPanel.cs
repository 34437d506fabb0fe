/*
 * Panel that fills its about text from SystemCaller each time it is shown, and hides itself when
 * its Close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLAboutUSPanel : UIBoxBase
{
    private UIText AboutInfo;
    private UIText StateMents;

    protected override void OnCreate()
    {
        base.OnCreate();
        // ButtonClick checks the clicked object's name, so this child must be named exactly
        // "Close" for the click to hide the panel.
        this.GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        AboutInfo = this.GetElement<UIText>("GameInfoList/AbouInfo");
        StateMents = this.GetElement<UIText>("GameInfoList/StateMents");
    }

    protected override void OnShow()
    {
        base.OnShow();
        ShowInfo();
    }

    public void ShowInfo()
    {
        AboutInfo.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
    }

    public void ButtonClick(GameObject go)
    {
            if (go.name.Equals("Close"))
            {
                Hide();
            }
    }

    
}
