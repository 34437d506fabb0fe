/*
 * Gift purchase popup whose visuals and timing live in a GiftControlObject. OnCreate hands it the
 * popup's images, buttons and effect nodes, and OnShow initialises it and starts its effects.
 * Update ticks its time handling every frame, and OnHide stops the effects. While shown, the panel
 * is registered with PurchaseManager for purchase callbacks.
 */
using UnityEngine;

public class RolePackagePanel : UIBoxBase, IPurchase {
    GiftControlObject GConOB = new GiftControlObject();
    protected override void OnCreate() {
        base.OnCreate();

        GConOB.GiftBG = GetElement<UIImage>("BG/BG2");

        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        GConOB.SureBtn.OnBindEventClick(ButtonClick);

        GConOB.CancelBtn = GetElement<UIButton>("CancelBtn");
        GConOB.CancelBtn.OnBindEventClick(ButtonClick);

        GConOB.BGTitle = GetElement<UIImage>("BGTitle");

        GConOB.PayInfo = GetElement<UIImage>("PayInfo");

        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");

        GConOB.ButtonInfo = GetElement<UIImage>("SureBtn/Img");

        GConOB.TXTID = GetElement<UIText>("ID");

        //礼物特效
        GConOB.EffectTf = transform.Find("BG/Effect");
        GConOB.EffectTf2 = transform.Find("BG/Effect2");
        GConOB.EffectTf3 = transform.Find("BG/Effect3");
        GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");
        GConOB.EffectTf_Bg = transform.Find("BG/EffectBg");
        GConOB.LinquBtnSpace = GetElement<UIImage>("SureBtn/BtnSpace");
    }

    protected override void OnShow() {
        base.OnShow();
        #region GiftControlObject初始化
        OnShow_Init();
        #endregion


        //开始游戏停止计时
        if ("GameScreen" == Application.loadedLevelName) {
            // Game time is paused only when the GameScreen scene is loaded.
            TimeManager.Instance.GamePause();
        }
        PurchaseManager.Instance.RegisterNotify(this);

    }


    #region OnShow初始化
    //GiftControlObject的初始化
    private void OnShow_Init() {
        // Init receives this panel and runs before the effects start and before the pay info and
        // buttons are set.
        GConOB.Init(this);
        GConOB.StartEffect();
        GConOB.PayInfoWithButtonControl();
    }
    #endregion


    protected override void OnHide() {
        base.OnHide();
        #region 隐藏GiftControlObject相关
        GConOB.StopEffect();
        #endregion

        #region 移除Center按钮特效
        MiscUIAnimationManager.Instance.StopEffect(GConOB.EffectTfID);
        #endregion

        // Registration ends on hide, pairing with the call in OnShow. For first-open gifts on the
        // character or pet page, the gift manager's finish callback then runs so the opening page,
        // such as PetPanel, is notified.
        PurchaseManager.Instance.UnRegisterNotify(this);

        //判断当前礼包类型属于哪一种类型 角色界面首次进入礼包，宠物界面首次进入礼包，购买后执行关闭后回调函数。其他不执行
        if (EnumDataDef.GiftState.CharacterUIFirstOpenGfit == MonoSingleton<GiftManager>.Instance.giftState ||
            EnumDataDef.GiftState.PetUIFirstOpenGift == MonoSingleton<GiftManager>.Instance.giftState) {
            //此函数无论购买成功与否都会执行
            MonoSingleton<GiftManager>.Instance.ExcuteGiftOverCallBack();
        }
    }



    //实时刷新
    private void Update() {
        // Called every frame while the component is active and drives GConOB's time handling.
        GConOB.TimeControl();
    }

    public override void SetStateData(object data, UIBoxBase box = null) {
    }
    #region
    void ButtonClick(GameObject go) {
    }
    #endregion
    /// <summary>
    /// 发送请求
    /// </summary>
    public void RolePackageSendCoods() {
    }

    #region 支付回调接口实现
    public void onPurchaseSuccessed(int type) {
    }

    public void onPurchaseFailed() {
    }
    #endregion
}
