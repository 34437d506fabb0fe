/*
 * Drives the role screen: a scrolling strip of five role icons, a role display drawn into a
 * RawImage through ShowAndSelectRole, the selected role's level, HP pips and skills, and buttons
 * to recruit, level up or buy gifts and unlocks. OnCreate finds the UI elements and binds the
 * click handlers. OnShow reads the role ID stored by SetStateData, registers for purchase
 * callbacks, renders that role and may pop up gift panels, and OnHide undoes the registration and
 * releases effects and pips. Each selection change runs the same sequence: move the highlight,
 * scroll the strip, then UIRefresh, which rebuilds buttons, role info and lock icons from
 * DataCenter and the config tables. Upgrades spend a prop directly and fly a pip along a path,
 * while paid items go through PurchaseManager or UICommunicator and come back through
 * onPurchaseSuccessed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Implements IPurchase so PurchaseManager can call onPurchaseSuccessed and onPurchaseFailed while
/// the panel is registered, which is between OnShow and OnHide.
/// </summary>
public class TDRolePanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// Holds the selected role and its display; almost every method reads the current role through
    /// OnShowRoleID() rather than through m_OnShowRoleID.
    /// </summary>
    ShowAndSelectRole m_ShowAndSelectRole;
    /// <summary>
    /// Role ID passed in through SetStateData; OnShow uses it to pick the starting role, and later
    /// selections change m_ShowAndSelectRole instead of this field.
    /// </summary>
    int m_OnShowRoleID;
    /// <summary>
    /// Icons in the order OnCreate adds them, so index (roleID - 1101) / 1000 maps 1101 to 0, 2101
    /// to 1 and 5101 to 4; reordering the adds breaks that mapping.
    /// </summary>
    List<UIButton> m_RoleIconList = new List<UIButton>();
    /// <summary>
    /// Highlight image that SetSeclectTransform moves behind the selected icon.
    /// </summary>
    UIImage m_Select;

    UIButton m_RoleIcon1101, m_RoleIcon2101, m_RoleIcon3101, m_RoleIcon4101,
        m_RoleIcon5101;
    RectTransform m_Content;
    ScrollRect m_ScrollView;

    UIImage m_shadow;

    UIButton m_WuLinMengGiftBtn, m_JiangHuXiaoXiaGiftBtn, m_YuanBaoGift,
        m_BtnBuy, m_BtnUpgrade, m_BtnLvevlFull;
    Transform m_BottomGiftBar;

    UIImage m_Name;
    UIText m_Level;

    Transform m_HpItemPraent;
    UIImage m_HpItem;
    /// <summary>
    /// Pip clones of m_HpItem made by UIRefresh; they are destroyed and rebuilt on every refresh
    /// and destroyed again in OnHide.
    /// </summary>
    List<UIImage> m_HpItemList = new List<UIImage>();

    UIImage m_SkillIcon, m_WeaponSkillIcon;
    UIText m_SkillName, m_WeaponSkillName;
    Transform m_WeaponSkillEff, m_SkillPanel, m_SkillEff;
    /// <summary>
    /// Sprites set in the Inspector for an empty and a filled HP pip.
    /// </summary>
    [SerializeField]
    Sprite m_HpEmpty, m_HpFull;

    UIText m_CostValue, m_HpPlus;

    /// <summary>
    /// Its nodes shape the flight of the pip in OnUpgradeBtnClick, and its first child is the
    /// template cloned for each flight.
    /// </summary>
    iTweenPath animationPath;
    UIText m_BuyBtnText;
    /// <summary>
    /// Container for the weapon and role unlock buttons, active only while the selected role is
    /// locked.
    /// </summary>
    GameObject Unlock;

    protected override void OnCreate()
    {
        base.OnCreate();

        if (m_ShowAndSelectRole == null)
        {
            m_ShowAndSelectRole = new ShowAndSelectRole();
        }

        m_Content = transform.Find("ScrollView/Viewport/Content").GetComponent(typeof(RectTransform)) as RectTransform;
        m_ScrollView = transform.Find("ScrollView").GetComponent(typeof(ScrollRect)) as ScrollRect;

        // Both arrows share one handler; the clicked object is passed on to ShowAndSelectRole,
        // which changes the selection.
        GetElement<UIButton>("BtnLeft").OnBindEventClick(OnBtnSelectClick);
        GetElement<UIButton>("BtnRight").OnBindEventClick(OnBtnSelectClick);

        // Each icon's GameObject name is its role ID, which OnSelectClcik parses back with
        // int.Parse.
        m_RoleIcon1101 = GetElement<UIButton>("ScrollView/Viewport/Content/1101");
        m_RoleIcon1101.OnBindEventClick(OnSelectClcik);
        m_RoleIconList.Add(m_RoleIcon1101);

        m_RoleIcon2101 = GetElement<UIButton>("ScrollView/Viewport/Content/2101");
        m_RoleIcon2101.OnBindEventClick(OnSelectClcik);
        m_RoleIconList.Add(m_RoleIcon2101);

        m_RoleIcon3101 = GetElement<UIButton>("ScrollView/Viewport/Content/3101");
        m_RoleIcon3101.OnBindEventClick(OnSelectClcik);
        m_RoleIconList.Add(m_RoleIcon3101);

        m_RoleIcon4101 = GetElement<UIButton>("ScrollView/Viewport/Content/4101");
        m_RoleIcon4101.OnBindEventClick(OnSelectClcik);
        m_RoleIconList.Add(m_RoleIcon4101);

        m_RoleIcon5101 = GetElement<UIButton>("ScrollView/Viewport/Content/5101");
        m_RoleIcon5101.OnBindEventClick(OnSelectClcik);
        m_RoleIconList.Add(m_RoleIcon5101);

        m_Select = GetElement<UIImage>("ScrollView/Select");

        m_shadow = GetElement<UIImage>("bg/Image");

        m_BottomGiftBar = transform.Find("BottomGiftBar");
        m_BtnBuy = GetElement<UIButton>("BottomBar/BtnBuy");
        m_BtnBuy.OnBindEventClick(OnBuyBtnClick);
        m_WuLinMengGiftBtn = (GetElement<UIButton>("BottomBar/WuLinMengGift"));
        m_JiangHuXiaoXiaGiftBtn = (GetElement<UIButton>("BottomBar/JiangHuXiaoXiaGift"));
        m_YuanBaoGift = GetElement<UIButton>("BottomBar/YuanBaoGift");
        m_YuanBaoGift.OnBindEventClick(OnYuanBaoGiftBtnClick);
        m_BtnUpgrade = GetElement<UIButton>("BottomBar/BtnUpgrade");
        m_BtnUpgrade.OnBindEventClick(OnUpgradeBtnClick);
        m_BtnLvevlFull = GetElement<UIButton>("BottomBar/BtnLevelFull");
        m_BtnLvevlFull.OnBindEventClick(OnUpFullBtnClick);

        // These buttons, and the two Unlock buttons below, share BuyGift, which branches on the
        // clicked GameObject's name, so a renamed button falls through to its default and does
        // nothing.
        m_WuLinMengGiftBtn.OnBindEventClick(BuyGift);
        m_JiangHuXiaoXiaGiftBtn.OnBindEventClick(BuyGift);
        GetElement<UIButton>("BottomGiftBar/buy").OnBindEventClick(BuyGift);

        #region FindElement
        GetElement<UIButton>("btnBack").OnBindEventClick(OnBtnBackClick);
        m_Name = GetElement<UIImage>("roleInfo/name");
        m_Level = GetElement<UIText>("roleInfo/level");
        m_HpItemPraent = transform.Find("roleInfo/Hp");
        m_HpItem = GetElement<UIImage>("roleInfo/Hp/HpItem");
        m_SkillIcon = GetElement<UIImage>("roleInfo/skillIcon");
        m_SkillName = GetElement<UIText>("roleInfo/skillName");
        m_WeaponSkillIcon = GetElement<UIImage>("roleInfo/weaponSkillIcon");
        m_WeaponSkillName = GetElement<UIText>("roleInfo/weaponSkillName");
        m_WeaponSkillEff = m_WeaponSkillIcon.transform.Find("biankuang_FX");
        m_SkillEff = m_SkillIcon.transform.Find("biankuang_FX");

        GetElement<UIButton>("roleInfo/skillIcon").OnBindEventClick(ShowSkill);
        m_SkillPanel = transform.Find("SkillPanel");
        GetElement<UIButton>("SkillPanel/close").OnBindEventClick(CloseSkillPanel);
        GetElement<UIButton>("roleInfo/weaponSkillIcon").OnBindEventClick(ShowWeaponSkillPanel);
        m_CostValue = GetElement<UIText>("BottomBar/BtnUpgrade/CostValue");
        m_HpPlus = GetElement<UIText>("BottomBar/BtnLevelFull/HpPlus");
        #endregion

        m_BuyBtnText = GetElement<UIText>("BottomGiftBar/buy/des");
        // iTweenPath serves only as a list of nodes here; the motion itself runs through DOTween
        // in GoPath.
        animationPath = GetElement<UIImage>("HeratAnimation").GetComponent<iTweenPath>();

        Unlock = transform.Find("Unlock").gameObject;
        GetElement<UIButton>("Unlock/BtnLeftBottom").OnBindEventClick(BuyGift);
        GetElement<UIButton>("Unlock/BtnRightBottom").OnBindEventClick(BuyGift);
        
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);

        // Unboxing cast: data must be a boxed int, otherwise it throws.
        m_OnShowRoleID = (int)data;
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Buy_Function chooses the wording of the gift bar's buy button; values 1 and 2 have their
        // own text and any other value gets the default.
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            m_BuyBtnText.SetText("立即领取");
        }

        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
        {
            m_BuyBtnText.SetText("立即选购");
        }

        else
        {
            m_BuyBtnText.SetText("立即购买");
        }

        // Paired with UnRegisterNotify in OnHide, so purchase results reach this panel while it is
        // on screen.
        PurchaseManager.Instance.RegisterNotify(this);

        // The display is initialised with its RawImage before the first role refresh draws into
        // it.
        m_ShowAndSelectRole.Init(GetElement<UIRawImage>("RawImage"));
        m_ShowAndSelectRole.RefreshOnShowRole(m_OnShowRoleID);
        TDCommonPanel commpanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null);
        if (null != commpanel)
        {
            commpanel.Show();
        }

        // Highlights the icon of the role now shown; for role 3101 the index is (3101 - 1101) /
        // 1000 = 2, the third icon.
        SetSeclectTransform(m_RoleIconList[(m_ShowAndSelectRole.OnShowRoleID() - 1101) / 1000].transform);
        SetScrollValue();
        UIRefresh();

        m_SkillPanel.gameObject.SetActive(false);

        // Pop-up gifts are skipped while the game state is still loading.
        if (!GameStateManager.Instance.pCurrentGS.IsLoading)
        {
            // Mode 2 chains two gifts: whether the first panel is confirmed or cancelled, the
            // second gift opens if its ID is in TDShopData. Any other mode shows only the first
            // gift.
            if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() == 2)
            {
                // A gift ID absent from TDShopData opens no panel.
                if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift1()))
                {
                    TDGiftPanelData data1 = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift1(), null, ShowSecondGiftOnConfirm, null, ShowSecondGiftOnCancel);

                    void ShowSecondGiftOnConfirm()
                    {
                        if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift2()))
                        {
                            TDGiftPanelData giftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift2());
                            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                            if (null != giftPanel)
                            {
                                giftPanel.Show();
                            }
                        }
                    }

                    void ShowSecondGiftOnCancel()
                    {
                        if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift2()))
                        {
                            TDGiftPanelData giftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift2());
                            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                            if (null != giftPanel)
                            {
                                giftPanel.Show();
                            }
                        }
                    }


                    TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data1);
                    if (null != panel)
                    {
                        panel.Show();
                    }
                }
            }
            else
            {
                if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift1()))
                {
                    TDGiftPanelData data1 = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.RolePopUpGift1());
                    TDGiftPanel panel1 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data1);
                    if (null != panel1)
                    {
                        panel1.Show();
                    }
                }
            }
            
        }

        // Kept hidden until an upgrade flight needs it.
        animationPath.gameObject.SetActive(false);
    }

    protected override void OnHide()
    {
        base.OnHide();

        PurchaseManager.Instance.UnRegisterNotify(this);

        // Releases what Init set up in OnShow.
        m_ShowAndSelectRole.RoleDisplayRelease();
        TDCommonPanel commpanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null);
        if (null != commpanel)
        {
            commpanel.Hide();
        }

        // Level-up effects spawned by LevelUpEffectShow are despawned here, so they do not stay
        // after the panel hides.
        for (int i = 0; i < levelEff.Count; i++)
        {
            SpawnManager.Instance.DespawnEffect(levelEff[i].transform);
        }
        levelEff.Clear();


        // UIRefresh rebuilds the pips on the next show.
        for (int i = 0; i < m_HpItemList.Count; i++)
        {
            Object.Destroy(m_HpItemList[i].gameObject);
        }
        m_HpItemList.Clear();
    }

    /// <summary>
    /// Logs the analytics event on every call but only acts for a locked role; BackUI(this) gives
    /// the buy panel this panel to return to.
    /// </summary>
    public void BuyRolePanel()
    {
        Umeng.Analytics.Event("role_panel_buy");
        if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(m_ShowAndSelectRole.OnShowRoleID()))
        {
            Hide();
            TDBuyRolePanel purchaseRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(m_ShowAndSelectRole.OnShowRoleID());
            if (null != purchaseRolePanel)
            {
                purchaseRolePanel.BackUI(this);
                purchaseRolePanel.Show();
            }
        }
    }

    #region UI

    void CloseSkillPanel(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);

        m_SkillPanel.gameObject.SetActive(false);
    }

    void ShowSkill(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);

        m_SkillPanel.gameObject.SetActive(true);
        // The icon path is Image/TDIcons/ plus the role's skillID, and the name and tips come from
        // the TDRoleSkill row with that same skillID.
        GetElement<UIImage>("SkillPanel/icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID)));
        GetElement<UIText>("SkillPanel/name").SetText(ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
        GetElement<UIText>("SkillPanel/des").SetText(ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].tips);
    }

    void ShowWeaponSkillPanel(GameObject go)
    {
        // The panel is shown first, then UIShow fills it for the selected role.
        TDSkillShowPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
        if (null != panel)
        {
            panel.Show();
            panel.UIShow(m_ShowAndSelectRole.OnShowRoleID());
        }
    }

    void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);

        Hide();
        TDMainPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (null != panel)
        {
            panel.Show();
            panel.ShowUnlockRole();
        }
    }

    void OnPowerBtnClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);

        TDGiftPanelData data = new TDGiftPanelData(28);
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if (null != panel)
        {
            panel.Show();
        }
    }

    void BuyGift(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        // Branches on the clicked GameObject's name: the two gift buttons open gift panels 29 and
        // 26, while buy, BtnLeftBottom and BtnRightBottom place payment orders. The second
        // PayOrder argument is the type that later arrives in onPurchaseSuccessed, where 12 and 9
        // are handled and 20 falls to its default.
        switch (go.name)
        {
            case "WuLinMengGift":
                Umeng.Analytics.Event("role_panel_wulinmeng");
                TDGiftPanelData data = new TDGiftPanelData(29);
                TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);

                if (null != panel)
                {
                    panel.Show();
                }
                break;
            case "buy":
                UICommunicator.instance.PayOrder(29, 20);
                break;
            case "JiangHuXiaoXiaGift":
                Umeng.Analytics.Event("role_panel_jianghuxiaoxia");
                TDGiftPanelData data1 = new TDGiftPanelData(26);
                TDGiftPanel panel1 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data1);

                if (null != panel1)
                {
                    panel1.Show();
                }
                break;
            case "BtnLeftBottom":
                Umeng.Analytics.Event("role_panel_weapon");
                UICommunicator.instance.PayOrder(33, 12);
                break;
            case "BtnRightBottom":
                Umeng.Analytics.Event("role_panel_role");
                UICommunicator.instance.PayOrder(34, 9);
                break;
            default:
                break;
        }
    }

    void OnBuyBtnClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
        // Unlike BuyRolePanel, this neither checks the lock state nor sets a return panel; this
        // panel hides only if the buy panel was created.
        TDBuyRolePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(m_ShowAndSelectRole.OnShowRoleID());
        if (null != panel)
        {
            Hide();
            panel.Show();
        }
    }

    void OnUpFullBtnClick(GameObject go)
    {
        Umeng.Analytics.Event("role_panel_fulllevel");
        // A successful order comes back as type 13 in onPurchaseSuccessed, which raises the role
        // by maxGrde and refreshes.
        PurchaseManager.Instance.OrderItem(13, null, SingletonNoMono<SystemCaller>.Instance.setOrderShow());
    }

    void OnYuanBaoGiftBtnClick(GameObject go)
    {
        Umeng.Analytics.Event("role_panel_yuanbao");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        TDGiftPanelData data = new TDGiftPanelData(3);
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if (null != panel)
        {
            panel.Show();
        }
    }

    void OnUpgradeBtnClick(GameObject go)
    {
        Umeng.Analytics.Event("role_panel_upgrade");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        // At max level the click only logs and plays the sound.
        if (!DataCenter.Instance.RoleDataHandle.CheckIsLevelMax(m_ShowAndSelectRole.OnShowRoleID()))
        {
            // The cost is the costValue of the attribute row for the current level, read before
            // the level changes; the same row is read again for the deduction.
            if (DataCenter.Instance.PlayerData.CheckPropEnough((int)EnumDataDef.TDPropDataName.owncao, ConfigDataT<TDRoleAttrData>.dataMap[DataCenter.Instance.RoleDataHandle.BindIdWithLevel(m_ShowAndSelectRole.OnShowRoleID())].costValue))
            {
                DataCenter.Instance.PlayerData.MinusProp((int)EnumDataDef.TDPropDataName.owncao, ConfigDataT<TDRoleAttrData>.dataMap[DataCenter.Instance.RoleDataHandle.BindIdWithLevel(m_ShowAndSelectRole.OnShowRoleID())].costValue);
                // Role levels are saved right after the change, before any animation starts.
                DataCenter.Instance.RoleDataHandle.AddRoleLevel(m_ShowAndSelectRole.OnShowRoleID(), 10);
                DataCenter.Instance.RoleDataHandle.SaveConfigData();
                LevelUpEffectShow();

                // pipCount is the hp of the row keyed maxGrde + roleID - 1, the same total
                // UIRefresh uses for HpCount; for role 1101 with maxGrde 10 that is row 1110.
                int pipCount = ConfigDataT<TDRoleAttrData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].maxGrde + m_ShowAndSelectRole.OnShowRoleID() - 1].hp;
                // Read after AddRoleLevel, so this is the attribute row for the new level.
                int attrID = DataCenter.Instance.RoleDataHandle.BindIdWithLevel(m_ShowAndSelectRole.OnShowRoleID());

                // m_HpItemList still holds the pips of the last UIRefresh; it is rebuilt only when
                // the flight ends, so the target pip exists for the whole animation.
                animationPath.gameObject.SetActive(true);

                // The path's first child is cloned as the flying pip and placed at the path
                // object's origin.
                GameObject flyingPip = Object.Instantiate(animationPath.transform.GetChild(0).gameObject);
                flyingPip.SetActive(true);
                flyingPip.transform.SetParent(animationPath.transform);
                flyingPip.transform.localScale = Vector3.one;
                flyingPip.transform.localPosition = Vector3.zero;
                // The iTweenPath nodes are copied; the loop below then replaces the last node with
                // the target pip's world position.
                Vector3[] path = new Vector3[animationPath.nodeCount];
                for (int i = 0; i < animationPath.nodeCount; i++)
                {
                    path[i] = animationPath.nodes[i];
                }

                // The loop stops at i = hp - 1 of the new level and targets item pipCount - hp. That
                // is the front-most full pip under the back-to-front fill. With pipCount 5 and hp 3
                // it picks item 2. If hp were 0, i = 0 already matches and the target becomes the
                // last item.
                for (int i = 0; i < pipCount; i++)
                {
                    if (ConfigDataT<TDRoleAttrData>.dataMap[attrID].hp <= i + 1)
                    {
                        path[animationPath.nodeCount - 1] = m_HpItemList[pipCount - i - 1].transform.position;
                        path[animationPath.nodeCount - 1].z = 0;

                        break;
                    }
                }

                // The flight lasts 1 second, and GoPath adds a 1 second shrink after it.
                GoPath(flyingPip.transform, path, 1f);
            }
            else
            {
                // Confirming the shortage tip opens gift panel 10.
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "千年灵草不足",
                    ()=>
                    {
                        TDGiftPanelData data = new TDGiftPanelData(10);
                        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                        if (null != panel)
                        {
                            panel.Show();
                        }
                    });
            }
        }
    }

    void GoPath(Transform target, Vector3[] pathPoints, float time)
    {

        // Moves the target along the points, then shrinks it to half scale over one second; only
        // after both tweens finish does UIRefresh redraw the filled pip and the clone get
        // destroyed.
        target.DOPath(pathPoints, time, gizmoColor: Color.red).OnComplete(()=> {

            target.DOScale(0.5f, 1f).OnComplete(()=>
            {
                UIRefresh();
                // Runs on GameInterface.Instance rather than this panel, so the deferred destroy
                // does not depend on this panel's GameObject staying active, as Unity stops
                // coroutines on inactive objects.
                GameInterface.Instance.StartCoroutine(Destory(target.gameObject));
            });
        });
    }

    IEnumerator Destory(GameObject go)
    {
        // Destroys at the end of the frame, after the tween callback that scheduled it has
        // returned.
        yield return new WaitForEndOfFrame();
        Object.Destroy(go);
    }

    /// <summary>
    /// Only OnHide despawns and clears these effects.
    /// </summary>
    List<EffectItem> levelEff = new List<EffectItem>();
    public void LevelUpEffectShow()
    {
        EffectItem levelUpEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(m_shadow.transform, "role_levelup_fx", false, true, true);
        levelEff.Add(levelUpEffect);
        Renderer[] rs = levelUpEffect.gameObject.GetComponentsInChildren<Renderer>();
        // Adds pSortingOrder + 1 to each renderer's own order, so a renderer at 0 on a panel with
        // order 10 moves to 11 and draws above the panel.
        for (int i = 0; i < rs.Length; ++i)
            rs[i].sortingOrder += (pSortingOrder + 1);
        // Resets local scale and rotation under m_shadow after spawning.
        levelUpEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        levelUpEffect.transform.localRotation = Quaternion.identity;
    }
    #endregion

    void OnBtnSelectClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        m_ShowAndSelectRole.OnSelectRoleClick(go);
        // The icon index comes from the ID ShowAndSelectRole now holds, not from the clicked
        // arrow.
        SetSeclectTransform(m_RoleIconList[(m_ShowAndSelectRole.OnShowRoleID() - 1101) / 1000].transform);
        SetScrollValue();
        UIRefresh();
    }

    void OnSelectClcik(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        // Icon names must be numeric role IDs; int.Parse throws on any other name.
        int roleID = int.Parse(go.name);

        // Clicking the role already shown skips the refresh.
        if (roleID == m_ShowAndSelectRole.OnShowRoleID())
        {       
            return;
        }

        m_ShowAndSelectRole.RoleRefresh(roleID);
        SetSeclectTransform(go.transform);
        SetScrollValue();
        UIRefresh();
    }

    void SetSeclectTransform(Transform trans)
    {
        // Reparenting under Content lets the highlight scroll with the icons, and making it the
        // first sibling draws it behind them, since UI children draw in sibling order.
        m_Select.transform.SetParent(transform.Find("ScrollView/Viewport/Content"));
        m_Select.transform.SetAsFirstSibling();
        // Sits 2 units below the selected icon.
        m_Select.transform.localPosition = trans.localPosition - new Vector3(0, 2, 0);
        m_Select.transform.localScale = Vector3.one;
    }

    void SetScrollValue()
    { 
        // Normalized scroll from the highlight's x: with x 300 and a content width of 1000, value
        // is (300 + 100) / 1000 = 0.4.
        float value = (m_Select.transform.localPosition.x + 100) / Misc.Abs(m_Content.rect.width);
        // The first role pins the strip to its left end.
        if (m_ShowAndSelectRole.OnShowRoleID() == 1101)
        {
            value = 0;
        }

        m_ScrollView.horizontalNormalizedPosition = value;
    }

    //数据刷新
    void UIRefresh()
    {     
        // Rebuilds the panel from data: unlock buttons, the bottom bar for the role's state, role
        // info, HP pips and lock icons. It runs on show, on every selection, after a pip flight
        // and after some purchases.
        UIText uitext = m_BtnBuy.GetElement<UIText>("des");
        UIText uiprice = m_BtnBuy.GetElement<UIText>("price");
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;

        // Each unlock-all button hides once everything of its kind is unlocked.
        if (roleDataHandle.IsAllRoleUnlock())
        {
            GetElement<UIButton>("Unlock/BtnRightBottom").Hide();
        }
        else
        {
            GetElement<UIButton>("Unlock/BtnRightBottom").Show();
        }

        if (roleDataHandle.IsAllWeaponUnlock())
        {
            GetElement<UIButton>("Unlock/BtnLeftBottom").Hide();
        }
        else
        {
            GetElement<UIButton>("Unlock/BtnLeftBottom").Show();
        }

        // Three exclusive states: a locked role shows the recruit button with its price and the
        // unlock bar, an unlocked role below max shows upgrade and full-level, and a max-level
        // role shows only the gift bar.
        if (!roleDataHandle.CheckRoleUnlock(m_ShowAndSelectRole.OnShowRoleID()))
        {
            m_BottomGiftBar.gameObject.SetActive(false);

            // costType picks the currency label, diamond, gold or 0 for a cash price; any other
            // costType leaves the price text as it was.
            if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == (int)EnumDataDef.TDPropDataName.owndiamond)
            {

                uiprice.SetText("仅需" + ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costValue + "元宝");
            }
            else if(ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == (int)EnumDataDef.TDPropDataName.owngold)
            {
                uiprice.SetText("仅需" + ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costValue + "玉币");
            }
            else if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == 0)
            {
                uiprice.SetText("购买仅需" + ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costValue + "元");
            }

            uitext.SetText("招募" + ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].name);
            m_BtnBuy.Show();
            m_BtnUpgrade.Hide();
            m_BtnLvevlFull.Hide();
            Unlock.SetActive(true);
        }
        else if (!roleDataHandle.CheckIsLevelMax(m_ShowAndSelectRole.OnShowRoleID()))
        {
            m_BottomGiftBar.gameObject.SetActive(false);
            m_BtnBuy.Hide();
            m_BtnUpgrade.Show();
            m_BtnLvevlFull.Show();
            Unlock.SetActive(false);
        }
        else
        {
            m_BottomGiftBar.gameObject.SetActive(true);
            m_BtnBuy.Hide();
            m_BtnUpgrade.Hide();
            m_BtnLvevlFull.Hide();
            Unlock.SetActive(false);
        }


        #region 角色信息刷新
        // Attribute row for the current level, used below for the upgrade cost and the number of
        // filled pips.
        int attrID = roleDataHandle.BindIdWithLevel(m_ShowAndSelectRole.OnShowRoleID());

        m_Name.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}_name", m_ShowAndSelectRole.OnShowRoleID())));
        m_Level.SetText(roleDataHandle.RoleLevelDic[m_ShowAndSelectRole.OnShowRoleID()].ToString());
        m_SkillIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID)));
        m_WeaponSkillIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/icon_{0}", ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillID)));
        m_WeaponSkillName.SetText(ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillName);
        // A weapon state of 0 blacks out the weapon skill icon, hides its frame effect and adds an
        // unlock hint under the name.
        if (DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[m_ShowAndSelectRole.OnShowRoleID()] == 0)
        {
            m_WeaponSkillIcon.image.color = Color.black;
            m_WeaponSkillEff.gameObject.SetActive(false);

            m_WeaponSkillName.SetText(ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillName + "\n购买武器解锁");
        }
        else
        {
            m_WeaponSkillIcon.image.color = Color.white;
            m_WeaponSkillEff.gameObject.SetActive(true);

            m_WeaponSkillName.SetText(ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillName);
        }

        // Below skillLockGrade the skill shows as locked; when BTOffice() returns 1 the
        // unlock-level line is left off the name.
        if (DataCenter.Instance.RoleDataHandle.RoleLevelDic[m_ShowAndSelectRole.OnShowRoleID()] < ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillLockGrade)
        {
            if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1) //是不是bt服
            {
                m_SkillName.SetText(ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
            }
            else
            {
                m_SkillName.SetText(ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].name + "\n" + ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillLockGrade + "级解锁");
            }
           
            m_SkillIcon.image.color = Color.black;
            m_SkillEff.gameObject.SetActive(false);
        }
        else
        {
            m_SkillName.SetText(ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
            m_SkillIcon.image.color = Color.white;
            m_SkillEff.gameObject.SetActive(true);
        }

        // The total pip count comes from the top-level row, so the row always shows full capacity
        // and only the fill varies with level.
        int HpCount = ConfigDataT<TDRoleAttrData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].maxGrde + m_ShowAndSelectRole.OnShowRoleID() - 1].hp;
        m_CostValue.SetText(ConfigDataT<TDRoleAttrData>.dataMap[attrID].costValue.ToString());
        m_HpPlus.SetText(string.Format("血量+{0}", HpCount));
        // Old pips are destroyed before new ones are made, so the list always matches HpCount.
        for (int i = 0; i < m_HpItemList.Count; i++)
        {
            Object.Destroy(m_HpItemList[i].gameObject);
        }
        m_HpItemList.Clear();

        for (int i = 0; i < HpCount; i++)
        {
            // Each pip is a clone of the m_HpItem template, parented under m_HpItemPraent.
            UIImage Hp = Object.Instantiate(m_HpItem);
            Hp.Create();
            Hp.transform.SetParent(m_HpItemPraent);
            Hp.transform.localScale = Vector3.one;
            Hp.Show();
            m_HpItemList.Add(Hp);
        }

        // Fills from the back: item HpCount - i - 1 is full while i < current hp. With HpCount 5
        // and hp 3, items 4, 3 and 2 are full and items 1 and 0 are empty.
        for (int i = 0; i < HpCount; i++)
        {
            if (ConfigDataT<TDRoleAttrData>.dataMap[attrID].hp > i)
            {
                m_HpItemList[HpCount - i - 1].SetSprit(m_HpFull);
            }
            else
            {
                m_HpItemList[HpCount - i - 1].SetSprit(m_HpEmpty);
            }
        }
        #endregion
        #region 锁状态刷新
        foreach (var item in roleDataHandle.RoleStateDic)
        {
            if (roleDataHandle.CheckRoleUnlock(item.Key))
            {
                // The key must be one of the five icon IDs for (key - 1101) / 1000 to stay within
                // m_RoleIconList.
                m_RoleIconList[(item.Key - 1101)/1000].GetElement<UIImage>("Lock").Hide();
            }
            else
            {
                m_RoleIconList[(item.Key - 1101)/1000].GetElement<UIImage>("Lock").Show();
            }
        }
        #endregion

    }

    public void onPurchaseSuccessed(int type)
    {
        // Types match the orders placed in this panel: 13 from OnUpFullBtnClick, 12 and 9 from
        // BuyGift.
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
        switch (type)
        {
            case 13:
                // Passes maxGrde as the level amount, where a normal upgrade passes 10.
                roleDataHandle.AddRoleLevel(m_ShowAndSelectRole.OnShowRoleID(), ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].maxGrde);       

                DataCenter.Instance.RoleDataHandle = roleDataHandle;

                UIRefresh();
                LevelUpEffectShow();

                // Adds the PaymentData price for this type to TDAmount, then saves player data.
                DataCenter.Instance.PlayerData.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;
                DataCenter.Instance.PlayerData.SaveConfigData();
                break;
            case 12:
                // Redraws the role display for m_OnShowRoleID, the ID from SetStateData, and hides
                // the weapon unlock button.
                m_ShowAndSelectRole.RefreshOnShowRole(m_OnShowRoleID);
                GetElement<UIButton>("Unlock/BtnLeftBottom").Hide();
                break;
            case 9:
                // Hides the role unlock button, then refreshes so buttons, prices and lock icons
                // follow the new unlock state.
                GetElement<UIButton>("Unlock/BtnRightBottom").Hide();
                UIRefresh();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// No action on failure; the panel keeps its current state.
    /// </summary>
    public void onPurchaseFailed()
    {
    }
}
