/*
 * Runs the main menu screen. OnCreate looks up child widgets by hierarchy path and binds click
 * handlers once, OnShow refreshes them from DataCenter and SystemCaller each time the panel
 * appears, and OnHide undoes the per-show registrations. The displayed role ID is kept in
 * m_OnShowRoleID and passed to ShowAndSelectRole, the equipment button and the panels the buttons
 * open. Update polls lottery, task and shop state every frame to drive the badges, and IPurchase
 * callbacks refresh the role and weapon display after a purchase.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using UGUI;
using Umeng;

public partial class TDMainPanel : UIBoxBase,IPurchase
{
    //游戏模式按钮
    private UIButton m_Gift;//礼包按钮
    /// <summary>
    /// Arrows that step the displayed role; both bind to handlers that let ShowAndSelectRole read
    /// the clicked object to decide the direction.
    /// </summary>
    private UIButton m_BtnLeft;
    private UIButton m_BtnRight;

    /// <summary>
    /// 游戏模式按钮-----普通模式
    /// </summary>
    private UIButton m_BtnGameNormal;

    /// <summary>
    /// 游戏模式按钮-----边缘试探
    /// </summary>
    private UIButton m_BtnGameEndless;

    /// <summary>
    /// 顶部任务按钮上的红点
    /// </summary>
    private UITweenRotation m_TaskTween;

    /// <summary>
    /// 顶部抽奖按钮上的红点
    /// </summary>
    private UITweenRotation m_LotteryTween;

    /// <summary>
    /// 商店按钮上的红点
    /// </summary>
    private UITweenRotation m_ShopTween;
    /// <summary>
    /// 底部的"角色"按钮
    /// </summary>
    private UIButton m_BtnRole;
    public UIButton BtnGameNormal { get { return m_BtnGameNormal; } }
    public UIButton BtnEquipmentPanel { get { return m_BtnEquipmentPanel; } }
    public UIButton BtnRole { get { return m_BtnRole; } }

    /// <summary>
    /// Renders and steps through the displayed role; created once in OnCreate, initialised in
    /// OnShow and released in OnHide.
    /// </summary>
    private ShowAndSelectRole m_ShowAndSelectRole;
    public ShowAndSelectRole ShowAndSelectRole { get { return m_ShowAndSelectRole; } }

    #region 主界面Spine
    private Transform m_Suanzi;
    #endregion

    private UIButton m_VipBtn;
    private UIButton m_ShopBtn;
    private UIButton m_EventBtn;

    private UIButton m_MoreGameBtn;

    #region weapon
    /// <summary>
    /// Hidden prototype that WeaponRefresh clones for each weapon entry.
    /// </summary>
    GameObject m_WeaponItemTemplate;
    GameObject m_WeaponGrid;
    List<WeaponItem> weaponList;
    #endregion

    private Transform m_BottomBar;
    private UIImage m_RoleLock;
    /// <summary>
    /// ID of the role currently on display; read by GameModel, OnBtnEquipmentClick and
    /// onPurchaseSuccessed, and kept in step with RoleDataHandle.curRoleID by the arrow handlers.
    /// </summary>
    private int m_OnShowRoleID;
    private UIText m_BuyBtnText;

    /// <summary>
    /// Keys for dotBar, cast to int; each names the top-bar button whose red dot it controls.
    /// </summary>
    enum DotBtnName
    {
        BtnLucky,
        BtnTask,
        BtnShop
    }
    /// <summary>
    /// Filled in OnShow, not OnCreate; DotBarRefresh indexes it every frame, so it must hold all
    /// three keys before Update runs.
    /// </summary>
    Dictionary<int, UIButtonDot2> dotBar = new Dictionary<int, UIButtonDot2>();

    private UIImage m_JuanZhouBg;//在这个界面里的卷轴
    UIButton m_BtnEquipmentPanel;//装备界面打开按钮
    private UIButton m_BtnEquipment;//当前装备按钮
    private UIText m_EquipmentText;//装备名称
    private UIImage m_EquipmentLock;
    private UIImage btnEventFinger;
    private Transform Guide;

    /// <summary>
    /// Widget lookups go by hierarchy path, so renaming or moving a child in the prefab makes the
    /// matching GetElement or Find fail here.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        m_Gift = GetElement<UIButton>("Gift/buy");
        m_Gift.OnBindEventClick(OnButtonBuyClick);

        GetElement<UIButton>("BtnSetting").OnBindEventClick(OnButtonSettingClick);

        m_EventBtn = GetElement<UIButton>("TopBar/BtnEvent");
        m_EventBtn.OnBindEventClick(OnButtonEventClick);
        btnEventFinger = GetElement<UIImage>("TopBar/BtnEvent/Image");

        m_ShopBtn = GetElement<UIButton>("TopBar/BtnShop");
        m_ShopBtn.OnBindEventClick(OnButtonShopClick);

        GetElement<UIButton>("TopBar/BtnLucky").OnBindEventClick(OnButtonLuckyClick);

        m_VipBtn = GetElement<UIButton>("TopBar/BtnVIP");
        m_VipBtn.OnBindEventClick(OnButtonVipClick);

        GetElement<UIButton>("TopBar/BtnTask").OnBindEventClick(OnButtonTaskClick);

        m_BtnGameNormal = GetElement<UIButton>("BottomBar/BtnNormal");
        m_BtnGameNormal.OnBindEventClick(GameModel);

        m_BtnGameEndless = GetElement<UIButton>("BottomBar/BtnEndless");
        m_BtnGameEndless.OnBindEventClick(GameModel);

        m_BtnEquipmentPanel = GetElement<UIButton>("BottomBar/BtnEquipment");
        m_BtnEquipmentPanel.OnBindEventClick(OnButtonEquipmentClick);

        m_BtnRole = GetElement<UIButton>("BottomBar/BtnRole");
        m_BtnRole.OnBindEventClick(OnButtonRoleClick);

        m_BtnEquipment = GetElement<UIButton>("Equipment");
        m_BtnEquipment.OnBindEventClick(OnBtnEquipmentClick);
        m_EquipmentText = m_BtnEquipment.GetElement<UIText>("Des");
        m_BtnLeft = GetElement<UIButton>("BtnLeft");
        m_BtnLeft.OnBindEventClick(OnButtonLeftClick);
        m_BtnRight = GetElement<UIButton>("BtnRight");
        m_BtnRight.OnBindEventClick(OnButtonRightClick);

        m_EquipmentLock = GetElement<UIImage>("Equipment/Icon/Lock");

        // Created only once, so a second OnCreate keeps the existing instance and its state.
        if (m_ShowAndSelectRole == null)
        {
            m_ShowAndSelectRole = new ShowAndSelectRole();
        }

        m_WeaponGrid = transform.Find("WeaponGrid").gameObject;
        m_WeaponItemTemplate = transform.Find("WeaponGrid/WeaponItem0").gameObject;
        // Kept inactive so it serves only as a clone source; each copy is activated when
        // WeaponRefresh adds it.
        m_WeaponItemTemplate.SetActive(false);
        weaponList = new List<WeaponItem>();

        m_BottomBar = transform.Find("BottomBar");//广告条
        m_RoleLock = GetElement<UIImage>("RoleLock");

        //卷轴底部特效
        DelayTask.Wait(0.05f, () =>
        {
            EffectItem effectItemUI = EffectManager.Instance.PlayEffect(m_JuanZhouBg.transform, "juanzhou_FX02", true, true, true);
            Renderer[] effectrenderer = effectItemUI.gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < effectrenderer.Length; i++)
            {
                // Adding pSortingOrder + 1 to each renderer lifts the effect above the panel's own
                // sorting order, so it is not drawn behind the UI it sits on.
                effectrenderer[i].sortingOrder += pSortingOrder + 1;
            }
            // The effect is parented to the widget, so scale and rotation are reset to keep it
            // from inheriting an odd local transform.
            effectItemUI.transform.localScale = new Vector3(1f, 1f, 1f);
            effectItemUI.transform.localRotation = Quaternion.identity;
        });
        //安卓太子特效
        DelayTask.Wait(0.1f, () =>
             {
                 EffectItem effectItemUI = EffectManager.Instance.PlayEffect(m_BtnEquipment.transform, "gift_taizi_FX", true, true, true);
                 Renderer[] effectrenderer = effectItemUI.gameObject.GetComponentsInChildren<Renderer>();
                 for (int i = 0; i < effectrenderer.Length; i++)
                 {
                     effectrenderer[i].sortingOrder += pSortingOrder + 1;
                 }
                 effectItemUI.transform.localScale = new Vector3(1f, 1f, 1f);
                 effectItemUI.transform.localRotation = Quaternion.identity;
             });
        m_BuyBtnText = GetElement<UIText>("Gift/buy/des");
        m_Suanzi = transform.Find("suanzi");
        m_JuanZhouBg = GetElement<UIImage>("Gift/juanzhouBg");

        // Each of these top-bar buttons carries a rotation tween that DotBarRefresh switches on
        // only while the button has something to claim.
        m_TaskTween = transform.Find("TopBar/BtnTask").GetComponent<UITweenRotation>();
        m_LotteryTween = transform.Find("TopBar/BtnLucky").GetComponent<UITweenRotation>();
        m_ShopTween = transform.Find("TopBar/BtnShop").GetComponent<UITweenRotation>();
        //更多游戏
        m_MoreGameBtn = GetElement<UIButton>("BtnMoreGame");
        m_MoreGameBtn.OnBindEventClick(MoreGame);

        Guide = transform.Find("Guide");
    }

    protected override void OnShow()
    {
        base.OnShow();

        // The shared common panel is shown alongside this one and hidden again in OnHide.
        var commonPanel=GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null);
        if (null!=commonPanel)
        {
            commonPanel.Show();
        }
        // Cleared first because Dictionary.Add throws on a duplicate key, and OnShow runs on every
        // reopen.
        dotBar.Clear();
        dotBar.Add((int)DotBtnName.BtnLucky, GetElement<UIButtonDot2>("TopBar/BtnLucky"));
        dotBar.Add((int)DotBtnName.BtnTask, GetElement<UIButtonDot2>("TopBar/BtnTask"));
        dotBar.Add((int)DotBtnName.BtnShop, GetElement<UIButtonDot2>("TopBar/BtnShop"));

        // Buy_Function chooses the gift button label: 1 gives one wording, 2 another, and any
        // other value a third.
        if (SystemCaller.Instance.Buy_Function() == 1)
        {
            m_BuyBtnText.SetText("立即领取");
        }
        else if (SystemCaller.Instance.Buy_Function() == 2)
        {
            m_BuyBtnText.SetText("立即选购");
        }
        else
        {
            m_BuyBtnText.SetText("立即购买");
        }

        if (SystemCaller.Instance.Lottery_Function())
        {
            GetElement<UIButton>("TopBar/BtnLucky").Show();
        }
        else
        {
            GetElement<UIButton>("TopBar/BtnLucky").Hide();
        }

        // Called with its default true, so the bottom bar and gift button hidden by the lottery,
        // VIP or task buttons come back on each show.
        SetBottomBarShow();

        PlayerData playerData = DataCenter.Instance.PlayerData;
        // Starts background music only if the player has music on and it is not already playing,
        // so reopening the panel doesn't restart or double the track.
        if (playerData.IsMusicOpen && !AudioManager.Instance.IsAudioPlaying("background"))
        {
            AudioManager.Instance.PlayAudio("background", UIManager.Instance.GetCanvasTrans(), true, true, EnumDataDef.AudioType.BgMusic);
        }
        // Paired with UnRegisterNotify in OnHide, so purchase callbacks reach this panel only
        // while it is shown.
        PurchaseManager.Instance.RegisterNotify(this);

        // The display starts from the persisted current role, so the role chosen with the arrows
        // last time is the one shown again.
        m_OnShowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        m_ShowAndSelectRole.Init(GetElement<UIRawImage>("RawImage"), m_OnShowRoleID);

        m_ShowAndSelectRole.RefreshOnShowRole(m_OnShowRoleID);
        BtnStartUITextRefresh(m_ShowAndSelectRole.OnShowRoleID());

        if (!GameInterface.DeBugRoledebugWeapon)
        {
            m_WeaponGrid.SetActive(false);
        }

        //新手指引!!!否则弹出签到界面
        //装备开启后，装备按钮高亮
        if (DataCenter.Instance.PassData.curUnlockPass == 4 && DataCenter.Instance.PlayerData.EquipmentGuide == 0)
        {
            Guide.gameObject.SetActive(true);
            // Raises the equipment button above the guide overlay; OnButtonEquipmentClick lowers
            // it again with PopDownButton.
            TDGuideManager.Instance.PopUpButton(m_BtnEquipmentPanel);
        }
        else
        {
            Guide.gameObject.SetActive(false);
            if (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)
            {
                TDGuidePanel guide = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel>(null);
                if (guide != null)
                {
                    guide.Show();
                    guide.StartGuideStep1();
                }
            }
            else if(!DataCenter.Instance.PlayerData.DailyStateCheck(DataCenter.Instance.PlayerData.SignDay))
            {
                TDDailyPanel daily = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>(null);
                if (null != daily)
                {
                    daily.Show();
                }
            }
        }

        if (SystemCaller.Instance.MoreGameShow())
        {
            m_MoreGameBtn.Show();
        }
        else
        {
            m_MoreGameBtn.Hide();
        }

        //边缘试探
        if (DataCenter.Instance.PassData.curUnlockPass <= 5)
        {
            m_BtnGameEndless.GetElement<UIImage>("Lock").Show();
            m_BtnGameEndless.GetElement<UIText>("Text").SetText("<color=#201515ff><size=30>通过5关\n后开启</size></color>");
        }
        else
        {
            m_BtnGameEndless.GetElement<UIImage>("Lock").Hide();
            m_BtnGameEndless.GetElement<UIText>("Text").SetText("<color=#1d3e93ff><size=40>无尽\n模式</size></color>");
        }
        // Set after any daily panel has been opened above.
        DataCenter.Instance.PlayerData.IsSign = true;
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Gets the same common panel back from the current state to hide it, matching the Show in
        // OnShow.
        PurchaseManager.Instance.UnRegisterNotify(this);
        var commonPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null);
        if (null != commonPanel)
        {
            commonPanel.Hide();
        }
        // Frees the role display set up by Init in OnShow; the next OnShow builds it again.
        m_ShowAndSelectRole.RoleDisplayRelease();
    }

    void MoreGame(GameObject go)
    {
        SystemCaller.Instance.MoreGameStart_Function();
    }

    private void OnButtonSettingClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDSettingPanel settingPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSettingPanel>(null);
        if (settingPanel != null)
        {
            settingPanel.Show();
        }
        else
        {
            Logger.Log("<color=blue>not fount TDSettingPanel</color>");
        }
    }
    private void OnButtonEventClick(GameObject go)
    {
        // Each top-bar handler logs a Umeng analytics event with its own key before acting.
        Umeng.Analytics.Event("main_panel_event");
        TDEventPopup eventPopup = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEventPopup>(null);
        if (eventPopup != null)
        {
            eventPopup.Show();
        }
    }
    private void OnButtonShopClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_shop");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDShopPanel shopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDShopPanel>(null);
        if (shopPanel != null)
        {
            // The main panel is hidden and the shop shown; JumpUI gives the shop a reference to
            // this panel.
            Hide();
            shopPanel.Show();
            shopPanel.JumpUI(this);
        }
    }

    private void OnButtonLuckyClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_lottery");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDLotteryPanel lotteryPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDLotteryPanel>(null);
        if (lotteryPanel != null)
        {
            // Lottery, VIP and task open over this panel without hiding it, so only the bottom bar
            // and gift button are turned off.
            SetBottomBarShow(false);
            lotteryPanel.Show();
        }
    }

    private void OnButtonVipClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_vip");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDVIPPanel vipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDVIPPanel>(null);
        if (vipPanel != null)
        {
            SetBottomBarShow(false);
            vipPanel.Show();
        }
    }

    private void OnButtonTaskClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_task");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDTaskPanel taskPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDTaskPanel>(null);
        if (taskPanel != null)
        {
            SetBottomBarShow(false);
            taskPanel.Show();
        }
    }

    private void OnButtonBuyClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_wulinmng");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // Sends a pay order through UICommunicator with fixed arguments; the result comes back
        // through onPurchaseSuccessed or onPurchaseFailed while the panel is registered.
        UICommunicator.instance.PayOrder(29, 20);
    }

    private void OnButtonEquipmentClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_weapon");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // Clicking the equipment button ends the equipment guide, so the overlay is hidden and the
        // raised button lowered.
        Guide.gameObject.SetActive(false);

        TDGuideManager.Instance.PopDownButton(go);

        Hide();
        // The equipment panel gets the displayed role ID as its creation argument, so it opens on
        // that role.
        TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>(m_ShowAndSelectRole.OnShowRoleID());
        if (null != equipmentPanel)
        {
            equipmentPanel.Show();
        }
    }

    /// <summary>
    /// Shared handler for both mode buttons; it tells them apart by GameObject name, so "BtnNormal"
    /// and "BtnEndless" must match the hierarchy.
    /// </summary>
    void GameModel(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // A Canvas on the button may have overrideSorting set, for instance while a guide raised
        // it; turning it off puts the button back into its parent's sorting.
        Canvas canvas = go.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.overrideSorting = false;
        }

        // Neither mode starts while the displayed role is locked; the player gets a tip instead.
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(m_OnShowRoleID))
        {
            if (go.name.Equals("BtnNormal"))
            {
                Hide();
                TDPassSelectPanel passSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPassSelectPanel>(null);
                if (passSelectPanel != null)
                {
                    passSelectPanel.Show();
                }
            }
            else if (go.name.Equals("BtnEndless"))
            {
                if (DataCenter.Instance.PassData.curUnlockPass <= 5)
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "请先通关第5关",
                    null);
                    return;
                }

                if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(m_OnShowRoleID))
                {
                    //体力是否足够
                    if (DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownenergy] >= TDGameGlobalData.Instance.energyPassConsume)
                    {
                        // The state changes first and the energy is subtracted after it.
                        GameStateManager.Instance.ChangeGS<GSEndless>();
                        DataCenter.Instance.PlayerData.MinusProp((int)EnumDataDef.TDPropDataName.ownenergy, TDGameGlobalData.Instance.energyPassConsume);
                    }
                    else
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足");
                    }
                }
            }
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "角色未解锁");
        }
    }
    /// <summary>
    /// Does nothing when the displayed role is already unlocked; otherwise it hides this panel and
    /// opens the buy-role panel for that role, with BackUI given this panel.
    /// </summary>
    public void BuyRolePanel()
    {
        if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(m_ShowAndSelectRole.OnShowRoleID()))
        {
            Hide();
            TDBuyRolePanel buyRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(m_ShowAndSelectRole.OnShowRoleID());
            if (buyRolePanel != null)
            {
                buyRolePanel.BackUI(this);
                buyRolePanel.Show();
            }
        }
    }

    void OnButtonRoleClick(GameObject go)
    {
        Umeng.Analytics.Event("main_panel_role");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Hide();
        // The role panel is created with the displayed role ID so it opens on the same role.
        TDRolePanel rolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDRolePanel>(m_ShowAndSelectRole.OnShowRoleID());
        if (rolePanel != null)
        {
            rolePanel.Show();
        }
    }

    public void OnButtonLeftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // ShowAndSelectRole steps the role from the clicked object; the new ID is copied into both
        // m_OnShowRoleID and the persisted curRoleID so later clicks and the next OnShow use it.
        m_ShowAndSelectRole.OnSelectRoleClick(go);
        m_OnShowRoleID = m_ShowAndSelectRole.OnShowRoleID();
        DataCenter.Instance.RoleDataHandle.curRoleID = m_OnShowRoleID;
 
        // The equipment button and role lock depend on the role, so they are redrawn after every
        // step.
        BtnStartUITextRefresh(m_OnShowRoleID);
    }

    public void OnButtonRightClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // Same steps as the left arrow; ShowAndSelectRole decides the direction from go.
        m_ShowAndSelectRole.OnSelectRoleClick(go);
        m_OnShowRoleID = m_ShowAndSelectRole.OnShowRoleID();
        DataCenter.Instance.RoleDataHandle.curRoleID = m_OnShowRoleID;

        BtnStartUITextRefresh(m_OnShowRoleID);
    }

    void OnBtnEquipmentClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Three cases: with MainPanelBuyWeapon on and a nonzero weapon state, the gift panel
        // opens; else a weapon at level 0 starts a pay order for this role; else the equipment
        // panel opens.
        if (SystemCaller.Instance.MainPanelBuyWeapon()&&DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[m_ShowAndSelectRole.OnShowRoleID()] != 0)
        {
            TDGiftPanelData giftData = new TDGiftPanelData(28);
            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
            if (null != giftPanel)
            {
                giftPanel.Show();
            }
        }
        else if(DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId] == 0)
        {
            // The callback opens the skill display for the role, so its ID is read when the order
            // completes, not when it is placed.
            UICommunicator.instance.PayOrder(m_OnShowRoleID, () =>
            {
                TDSkillShowPanel _skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>(null);
                if (null != _skillShowPanel)
                {
                    _skillShowPanel.Show();
                    _skillShowPanel.UIShow(m_OnShowRoleID);
                }
            });
        }
        else
        {
            TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>(m_ShowAndSelectRole.OnShowRoleID());
            if (null != equipmentPanel)
            {
                Hide();
                equipmentPanel.Show();
            }
        }
    }

    void Update()
    {
        // Runs every frame, so badge state tracks lottery, task and shop changes without an
        // explicit refresh.
        DotBarRefresh();
    }

    void MainUiInfoRefresh()
    {
    }
    private void DotBarRefresh()
    {
        // Each badge pairs a tween and a dot: the tween's enabled flag carries the condition, and
        // the dot shows or hides to match.
        m_LotteryTween.enabled = LotteryManager.Instance.IsLottery;
        dotBar[(int)DotBtnName.BtnLucky].ShowAndHide(m_LotteryTween.enabled);

        if (!m_LotteryTween.enabled)
        {
            // With the tween off the button is given a fixed rotation, so it does not stay tilted
            // at wherever the tween stopped.
            m_LotteryTween.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
        m_TaskTween.enabled = TDTaskLogic.SomeOneIsCompleted();
        dotBar[(int)DotBtnName.BtnTask].ShowAndHide(m_TaskTween.enabled);

        if (!m_TaskTween.enabled)
        {
            m_TaskTween.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
        // The shop badge stays on until the shop's gift button has been clicked at least once.
        m_ShopTween.enabled = DataCenter.Instance.PlayerData.TDShopPanelGiftBtnClickCount == 0;
        dotBar[(int)DotBtnName.BtnShop].ShowAndHide(m_ShopTween.enabled);

        if (!m_ShopTween.enabled)
        {
            m_ShopTween.transform.rotation = new Quaternion(0, 0, 0, 0);
        }

        // The finger hint on the event button follows the same click count as the shop badge.
        if (DataCenter.Instance.PlayerData.TDShopPanelGiftBtnClickCount == 0)
        {
            btnEventFinger.gameObject.SetActive(true);
        }
        else
        {
            btnEventFinger.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新底部按钮状态(解锁或者未解锁)
    /// </summary>
    void BtnStartUITextRefresh(int onShowRoleID)
    {
        //角色解锁刷新
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID))
        {
            // The lock overlay shows only while the displayed role is not unlocked.
            m_RoleLock.Hide();
        }
        else
        {
            m_RoleLock.Show();
        }

        //武器解锁刷新
        if (DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId] == 0)
        {
            m_BtnEquipment.GetElement<UIImage>("Icon").SetSprit(
                ObjectLoader.GetSpriteBySpriteHolder(
                string.Format( "Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId)));

            m_BtnEquipment.GetElement<UIImage>("Icon/SkillIcon").SetSprit(
                ObjectLoader.GetSpriteBySpriteHolder(
                string.Format("Image/TDIcons/icon_{0}", ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId].SkillID)));
            m_EquipmentText.SetText(string.Format("<size=20>购买仅需10元</size>"));
            m_EquipmentLock.Show();
        }
        else
        {

            m_BtnEquipment.GetElement<UIImage>("Icon").SetSprit(
                ObjectLoader.GetSpriteBySpriteHolder(
                string.Format("Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId)));

            m_BtnEquipment.GetElement<UIImage>("Icon/SkillIcon").SetSprit(
                ObjectLoader.GetSpriteBySpriteHolder(
                string.Format("Image/TDIcons/icon_{0}", ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId].SkillID)));

            m_EquipmentLock.Hide();
            // Format indices are swapped, so the name ({1}) comes first and the level ({0})
            // second, giving e.g. a name followed by "等级3".
            m_EquipmentText.SetText(string.Format("<size=25>{1}</size><size=20> 等级{0}</size>", DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId],
                ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId].Name));

        }
        // The name label under the icon is shown only when the weapon level is 0 or lower.
        if (DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId] > 0)
        {
            m_BtnEquipment.GetElement<UIText>("Icon/Name").Hide();
        }
        else
        {
            m_BtnEquipment.GetElement<UIText>("Icon/Name").Show();
        }

        // OSneeds_Function picks the label: 1 writes the unlock text with the weapon name,
        // anything else a fixed title.
        if (SystemCaller.Instance.OSneeds_Function() == 1)
        {
            m_BtnEquipment.GetElement<UIText>("Icon/Name").SetText(string.Format("解锁{0}", ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[onShowRoleID].weaponId].Name));
        }
        else
        {
            m_BtnEquipment.GetElement<UIText>("Icon/Name").SetText("绝世神器");
        }

        // Runs last so it overrides what was set above: with the gift offer active the chest image
        // replaces the icon and its own text replaces the equipment text.
        if (SystemCaller.Instance.MainPanelBuyWeapon() && DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[m_ShowAndSelectRole.OnShowRoleID()] != 0)
        {
            m_BtnEquipment.GetElement<UIImage>("shengjing").Show();
            m_BtnEquipment.GetElement<UIImage>("Icon").Hide();
            m_EquipmentText.SetText("生姜百宝箱");
        }
        else
        {
            m_BtnEquipment.GetElement<UIImage>("shengjing").Hide();
            m_BtnEquipment.GetElement<UIImage>("Icon").Show();
        }

    }

    /// <summary>
    /// 武器的刷新
    /// </summary>
    void WeaponRefresh()
    {
        // Emptying the list first makes Count equal i on each pass, so weaponList[i] below is
        // always the item just added.
        if (weaponList != null)
        {
            weaponList.Clear();
        }

        List<int> weaponIDList = new List<int>();
        // Each known role ID maps to one weapon; any other ID hides the grid and leaves the list
        // empty, so the loop adds nothing.
        switch (m_ShowAndSelectRole.OnShowRoleID())
        {
            case 1101:
                weaponIDList.Add((int)EnumDataDef.TDPropDataName.XiangYangDao);
                break;
            case 2101:
                weaponIDList.Add((int)EnumDataDef.TDPropDataName.QiLinKuai);
                break;
            case 3101:
                weaponIDList.Add((int)EnumDataDef.TDPropDataName.BingJingJian);
                break;
            case 4101:
                weaponIDList.Add((int)EnumDataDef.TDPropDataName.WuRen);
                break;
            case 5101:
                weaponIDList.Add((int)EnumDataDef.TDPropDataName.LanHuaShan);
                break;
            default:
                m_WeaponGrid.SetActive(false);
                break;
        }

        for (int i = 0; i < weaponIDList.Count; i++)
        {
            // Each clone is named WeaponItem followed by its index in the list.
            weaponList.Add(AddElement<WeaponItem>(m_WeaponItemTemplate, string.Format("WeaponItem{0}", weaponList.Count)));
            weaponList[i].Name.SetText(ConfigDataT<TDWeaponData>.dataMap[weaponIDList[i]].name);
            weaponList[i].gameObject.SetActive(true);
            weaponList[i].id = weaponIDList[i];
            weaponList[i].OnRoleId = m_ShowAndSelectRole.OnShowRoleID();
            // Each item gets the role and its idle render unit so it can act on the role on
            // display.
            weaponList[i].targetIdleUnit = m_ShowAndSelectRole.GetRenderIdleUnit();
        }
    }

    public void SetRoleID(int id)
    {
        // Only stores the ID; nothing on screen changes until a later refresh reads it.
        m_OnShowRoleID = id;
    }

    /// <summary>
    /// 在buyrole界面结束后，刷新，显示当前已解锁of最高等级角色
    /// </summary>
    public void ShowUnlockRole()
    {
        // LevelMaxRole picks the role to show, and the role display and equipment button are
        // refreshed for it together.
        m_OnShowRoleID = DataCenter.Instance.RoleDataHandle.LevelMaxRole();
        m_ShowAndSelectRole.RoleRefresh(m_OnShowRoleID);
        BtnStartUITextRefresh(m_OnShowRoleID);
    }

    public void SetBottomBarShow(bool flag = true)
    {
        // The bottom bar and gift button are always toggled together.
        m_BottomBar.gameObject.SetActive(flag);
        m_Gift.gameObject.SetActive(flag);
    }

    public void onPurchaseSuccessed(int type)
    {
        Dictionary<int, int> RoleEquipmentPllvelTemp = new Dictionary<int, int>();
        RoleDataHandle _temp = DataCenter.Instance.RoleDataHandle;
        // Role-related types 21 to 25, 11 and 12 redraw the displayed role; every other type only
        // gets the equipment button refresh after the switch.
        switch (type)
        {
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 11:
            case 12:
                m_ShowAndSelectRole.RoleRefresh(m_OnShowRoleID);
                break;
            case 9:
                DataCenter.Instance.RoleDataHandle = _temp;
                break;
            default:
                break;
        }
        // Runs for every purchase type, so unlock and level changes from any purchase reach the
        // lock icon and equipment text.
        BtnStartUITextRefresh(m_OnShowRoleID);
    }
    public void onPurchaseFailed()
    {
    }

}
