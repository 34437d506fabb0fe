/*
 * Offers a revive during a run: while the panel is visible the game is paused and the panel is
 * registered with PurchaseManager as an IPurchase listener, and OnHide resumes time and
 * unregisters it. A successful purchase of type 1 hides the panel and calls Reborn and then
 * Shield(false) on the running role. A failed purchase only hides FirstBg. InfoAndButtonControl
 * picks the buy button sprite from the value returned by Buy_Function.
 */
using UnityEngine;

public class DLReBornPanel : UIBoxBase, IPurchase

{
    private bool TimeLimitFlag;
    private UIImage ButtonInfo;
    private UIImage BtnInfo;

    private int freeRebornCount;
    private const string ShopImagesPath = "Image/DLShopPanel/{0}";
    private const string CommmonImagesPath = "Image/DLCommon/{0}";

    public DLReBornPanel()
    { }

    private GameObject FirstBg;
    private UIImage BtnSpace;

    protected override void OnCreate()
    {
        base.OnCreate();
        UI_OnCreate();

        FirstBg = transform.Find("FirstBg").gameObject;
        BtnSpace = GetElement<UIImage>("PackInfo/BuyBtn/BtnSpace");
    }

    protected override void OnHide()
    {
        base.OnHide();

        //time
        TimeManager.Instance.GameResume();
        PurchaseManager.Instance.UnRegisterNotify(this);
        FirstBg.SetActive(false);
    }

    protected override void OnShow()
    {
        base.OnShow();
        FirstBg.SetActive(false);

        // Paired with GameResume in OnHide, so the pause lasts exactly as long as the panel is
        // shown.
        TimeManager.Instance.GamePause();

        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "ReBorn", "1");
        // Paired with UnRegisterNotify in OnHide, so purchase results reach this panel only while
        // it is shown.
        PurchaseManager.Instance.RegisterNotify(this);
    }

    private void UI_OnCreate()
    {
        GetElement<UIButton>("PackInfo/BuyBtn").OnBindEventClick(ButtonClick);
        ButtonInfo = GetElement<UIImage>("PackInfo/BuyBtn/Img");
        BtnInfo = GetElement<UIImage>("PackInfo/BtnInfo");
    }

    private void Update()
    {
        UISliderShow();
    }

    public void UISliderShow()
    {
    }
    private void ButtonClick(GameObject go)
    {
    }
    public void InfoAndButtonControl()
    {
        // Buy_Function is called again for each branch that is tested, and a result other than 0,
        // 1 or 2 leaves the current sprite unchanged.
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 0)
        {
            this.ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(CommmonImagesPath, "btnImgLingQu02")));
        }
        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            this.ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(CommmonImagesPath, "btnImgGouMai02")));
        }
        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
        {
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(CommmonImagesPath, "btnImgSelect02")));
        }
    }

    public void BuyAction<T>() where T : UIBoxBase
    {
        Hide();
        RoleService.Instance.GetRunningRole().Reborn();
        RoleService.Instance.GetRunningRole().Shield(false);
    }

    public void onPurchaseSuccessed(int type)
    {
        // Other purchase types are ignored, so the panel stays open and the game stays paused.
        if (type == 1)
        {
            Logger.Log("Successed SendGoods");
            BuyAction<DLGamePanel>();
            FirstBg.SetActive(false);
        }
    }

    public void onPurchaseFailed()
    {
        FirstBg.SetActive(false);
    }

    private void Slider_OnShow()
    {
    }

    private void Close_Action()
    {
        Hide();
    }

    private void Close_JumpAction()
    {
    }
}
