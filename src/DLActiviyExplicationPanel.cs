/*
 * Panel with a single SureBtn that hides the panel when clicked; its show and hide overrides only
 * defer to the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLActiviyExplicationPanel : UIBoxBase
{
    private UIButton SureBtn;

    protected override void OnCreate()
    {
        base.OnCreate();
        SureBtn = GetElement<UIButton>("SureBtn");
        SureBtn.OnBindEventClick(BtnClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    void BtnClick(GameObject go)
    {
        // Only an object named "SureBtn" triggers the hide.
        if (go.name.Equals("SureBtn"))
        {
            this.Hide();
        }
    }

    public  void setparam(int index)
    {
    }
}
