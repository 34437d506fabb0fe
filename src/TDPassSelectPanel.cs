/// <summary>
/// Runs the level-select screen. Each OnShow builds one clickable item per pass listed in the
/// player's PassData.PassInfo, places them from PassData config, parks a tweened marker on the
/// current pass, scrolls to it and refreshes the role preview and pass details, then may start the
/// guide or gift popups. DataCenter.Instance.PassData.curGamePass is the shared selection:
/// InitLevels and OnPassItemsClick write it, while PassInfo.ShowInfo, SetScrollValue and
/// StartGameAction read it. onShowRoleID is the second piece of shared state; StartGame checks it
/// before StartGameAction checks energy. The nested RoleInfo, PassInfo and GongLue panels are
/// attached as components in OnCreate and reach the panel again through CreateAndGetUIPage.
/// </summary>
public class TDPassSelectPanel : UIBoxBase
{
    /// <summary>
    /// Every UIPassItem made by InitLevel, appended in the order InitLevels visits pass ids
    /// 1..MaxPassCount. OnPassItemsClick scans it by GameObject name, and its else branch indexes
    /// it by curGamePass - 1.
    /// </summary>
    private System.Collections.Generic.List<UIPassItem> passItems = new System.Collections.Generic.List<UIPassItem>();

    private UnityEngine.UI.BetterScroll PassScrollView;

    private UnityEngine.RectTransform Content;

    /// <summary>
    /// One marker shared by all items. SetCurLvPointAni re-parents it under the selected item's
    /// BGEffect_tf, and OnHide moves it back under Content.
    /// </summary>
    private UGUI.UITweenPosition CurLvPoint;

    /// <summary>
    /// Scale tween on the marker's Image child, restarted from its beginning each time the marker
    /// moves.
    /// </summary>
    private UGUI.UITweenScale m_ImageTween;

    /// <summary>
    /// Templates cloned by InitLevel: LevelBossItem for the boss pass ids and LevelItem for all
    /// others.
    /// </summary>
    private UnityEngine.GameObject LevelItem;

    private UnityEngine.GameObject LevelBossItem;

    private UIImage BG1;

    private UIImage BG2;

    private UIImage BG3;

    private const string CommonImagesPathBG1 = "Image/DLPassSelectPanel/PassSelect1_{0}";

    private const string CommonImagesPathBG2 = "Image/DLPassSelectPanel/PassSelect2_{0}";

    private const string CommonImagesPathBG3 = "Image/DLPassSelectPanel/PassSelect3_{0}";

    private TDPassSelectPanel.RoleInfo m_RoleInfo;

    private UIButton m_BtnRoleInfo;

    /// <summary>
    /// Renders the previewed role and its weapon into RoleInfoBtn's RawImage. RoleShow releases it
    /// before replacing it, and OnHide releases it when the panel closes.
    /// </summary>
    private RenderIdleUnit m_IdlesUnit;

    private UIButton m_BtnGongLue;

    private TDPassSelectPanel.PassInfo m_PassInfo;

    /// <summary>
    /// Role previewed on RoleInfoBtn and checked by StartGame. OnShow resets it to
    /// RoleDataHandle.curRoleID, and RoleInfo.Item changes it through OnShowRoleID.
    /// </summary>
    private int onShowRoleID;

    private UIText m_RoleLvText;

    private TDPassSelectPanel.GongLue m_GongLue;

    public int OnShowRoleID
    {
        get
        {
            return this.onShowRoleID;
        }
        set
        {
            this.onShowRoleID = value;
        }
    }

    /// <summary>
    /// Caches prefab elements and attaches the sub-panels. OnShow and the click handlers use
    /// everything cached here, so this has to run before the panel is shown.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        this.BG1 = base.GetElement<UIImage>("PassScrollView/Content/BG1");
        this.BG2 = base.GetElement<UIImage>("PassScrollView/Content/BG2");
        this.BG3 = base.GetElement<UIImage>("PassScrollView/Content/BG3");
        // Transform.Find returns null for a missing path, so a renamed PassScrollView, Content,
        // CurLvPoint or item template child makes these lookups throw NullReferenceException.
        this.PassScrollView = (base.transform.Find("PassScrollView").GetComponent(typeof(UnityEngine.UI.BetterScroll)) as UnityEngine.UI.BetterScroll);
        this.Content = (this.PassScrollView.transform.Find("Content").GetComponent(typeof(UnityEngine.RectTransform)) as UnityEngine.RectTransform);
        this.CurLvPoint = this.Content.Find("CurLvPoint").GetComponent<UGUI.UITweenPosition>();
        this.m_ImageTween = this.Content.Find("CurLvPoint/Image").GetComponent<UGUI.UITweenScale>();
        this.LevelItem = this.Content.transform.Find("LevelItem00").gameObject;
        this.LevelBossItem = this.Content.transform.Find("LevelBossItem00").gameObject;
        // BackBtn, BeginBtn, RoleInfoBtn and GongLueBtn all share OnBtnClick, which tells them
        // apart by GameObject name. Renaming one of them in the prefab silently drops its branch.
        base.GetElement<UIButton>("BackBtn").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
        base.GetElement<UIButton>("BeginBtn").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
        // The three sub-panels are attached as components on existing children and created here.
        // After that, OnShow can hide them or call m_PassInfo.ShowInfo without further setup.
        this.m_RoleInfo = base.transform.Find("RoleInfo").gameObject.AddComponent<TDPassSelectPanel.RoleInfo>();
        this.m_RoleInfo.Create();
        this.m_BtnRoleInfo = base.GetElement<UIButton>("RoleInfoBtn");
        this.m_BtnRoleInfo.OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
        this.m_BtnGongLue = base.GetElement<UIButton>("GongLueBtn");
        this.m_BtnGongLue.OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
        this.m_PassInfo = base.transform.Find("PassInfo").gameObject.AddComponent<TDPassSelectPanel.PassInfo>();
        this.m_PassInfo.Create();
        this.m_GongLue = base.transform.Find("GongLue").gameObject.AddComponent<TDPassSelectPanel.GongLue>();
        this.m_GongLue.Create();
        // Both gift buttons route to OnBtnGiftClick, which picks the gift by the clicked button's
        // name.
        base.GetElement<UIButton>("PassScrollView/Content/BG1/BtnGift1").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnGiftClick));
        base.GetElement<UIButton>("PassScrollView/Content/BG1/BtnGift2").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnGiftClick));
        this.m_RoleLvText = base.GetElement<UIText>("RoleInfoBtn/Lv");
    }

    /// <summary>
    /// Sets up audio and the common panel, rebuilds the pass list and details, then chooses between
    /// the tutorial guide and the gift popups. Both are skipped while the game state is loading.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        PlayerData playerData = DataCenter.Instance.PlayerData;

        // Background music is swapped to the level-select track only when the player has music
        // enabled. Otherwise whatever is playing is left alone.
        if (playerData.IsMusicOpen)
        {
            AudioManager.Instance.StopBackground();
            AudioManager.Instance.PlayAudio("xuanguan", UIManager.Instance.GetCanvasTrans(), true, true, EnumDataDef.AudioType.BgMusic, 0f);
        }

        // The shared common panel is shown with this screen and hidden again in OnHide.
        TDCommonPanel tDCommonPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null, null);

        if (tDCommonPanel != null)
        {
            tDCommonPanel.Show();
        }

        // Sub-panels start closed on every show; they open only from RoleInfoBtn and GongLueBtn.
        this.m_RoleInfo.Hide();
        this.m_GongLue.Hide();
        // InitLevels must run before m_PassInfo.ShowInfo and SetScrollValue. It may reset
        // curGamePass to 1, and both of those look up config by curGamePass.
        this.InitLevels();
        this.m_PassInfo.ShowInfo();
        // Called after InitLevels has added this show's items and before the scroll position is
        // set.
        this.PassScrollView.ChacheChildren();
        this.SetScrollValue();

        if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() != 1 && !DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock() && DataCenter.Instance.PassData.curUnlockPass >= 3)
        {
            this.onShowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        }
        else
        {
            this.onShowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        }

        // onShowRoleID now holds the saved current role, and RoleShow builds the preview and lock
        // overlay from it.
        this.RoleShow();

        // Tutorial case: with pass 1 as the unlocked pass and TDGuideStep at 1, the guide panel
        // points at BeginBtn instead of any gift popup appearing. Nothing is opened while the game
        // state is still loading.
        if (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)
        {
            if (!GameStateManager.Instance.pCurrentGS.IsLoading)
            {
                TDGuidePanel tDGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel>(null, null);

                if (tDGuidePanel != null)
                {
                    tDGuidePanel.Show();
                    tDGuidePanel.StartGuideStep3(base.GetElement<UIButton>("BeginBtn"));
                }
            }
        }
        else if (!GameStateManager.Instance.pCurrentGS.IsLoading)
        {
            // A GiftPopUp_Function value of 2 chains two gift panels, the second opened from a
            // callback of the first; any other value shows only the first. Each gift id is looked
            // up in the TDShopData config first, so an id missing there shows nothing.
            if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() == 2)
            {
                if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift1()))
                {
                    // The same follow-up callback is passed in two argument slots, so the second
                    // gift opens whichever of those two the gift panel invokes. The second panel
                    // gets no callbacks, which ends the chain.
                    TDGiftPanelData firstGiftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift1(), null, delegate
                    {
                        if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift2()))
                        {
                            TDGiftPanelData secondGiftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift2(), null, null, null, null);
                            TDGiftPanel secondGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(secondGiftData, null);

                            if (secondGiftPanel != null)
                            {
                                secondGiftPanel.Show();
                            }
                        }
                    }, null, delegate
                    {
                        if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift2()))
                        {
                            TDGiftPanelData secondGiftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift2(), null, null, null, null);
                            TDGiftPanel secondGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(secondGiftData, null);

                            if (secondGiftPanel != null)
                            {
                                secondGiftPanel.Show();
                            }
                        }
                    });
                    TDGiftPanel firstGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(firstGiftData, null);

                    if (firstGiftPanel != null)
                    {
                        firstGiftPanel.Show();
                    }
                }
            }
            else if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift1()))
            {
                // Outside the two-step chain, only the first gift is shown, and it has no
                // callbacks.
                TDGiftPanelData giftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassSelectPopUpGift1(), null, null, null, null);
                TDGiftPanel     giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData, null);

                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
        }
    }

    protected override void OnHide()
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;

        // After SetCurLvPointAni the marker may sit under a pass item's BGEffect_tf. Moving it
        // back under Content keeps it a child of the panel rather than of an item.
        this.CurLvPoint.gameObject.transform.SetParent(this.Content.gameObject.transform);

        if (this.m_IdlesUnit != null)
        {
            // Releases the role preview built by RoleShow; the next OnShow builds a new one.
            this.m_IdlesUnit.ReleaseSourse();
        }

        TDCommonPanel tDCommonPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>(null, null);

        if (tDCommonPanel != null)
        {
            tDCommonPanel.Hide();
        }
    }

    private void SetScrollValue()
    {
        // Takes the current pass's config PositionY, subtracts 300 and divides by the absolute
        // content height to get the scroll's normalized value. Example: PositionY 1300 with a
        // 4000-high content gives (1300 - 300) / 4000 = 0.25. The result is not clamped here, so a
        // PositionY below 300 yields a negative value.
        this.PassScrollView.verticalNormalizedPosition = (ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].PositionY - 300) / Misc.Abs(this.Content.rect.height);
    }

    /// <summary>
    /// Creates an item for every pass present in PassInfo and chooses which one carries the
    /// current-pass marker.
    /// </summary>
    private void InitLevels()
    {
        UnityEngine.Transform pointTf       = null;
        UnityEngine.Transform backgroundtTf = null;
        PassDataHandle        passData      = DataCenter.Instance.PassData;
        // unlockedPass starts as the saved curUnlockPass. It is used only to decide whether pass 1
        // is forced to be the current pass below.
        int unlockedPass = passData.curUnlockPass;

        // When BTOffice() is not 1, unlockedPass becomes the key of the first PassInfo entry whose
        // value is 0, in the dictionary's enumeration order. With no such entry it keeps
        // curUnlockPass.
        if (SingletonNoMono<SystemCaller>.Instance.BTOffice() != 1)
        {
            foreach (System.Collections.Generic.KeyValuePair<int, int> current in DataCenter.Instance.PassData.PassInfo)
            {
                if (current.Value == 0)
                {
                    unlockedPass = current.Key;
                    break;
                }
            }
        }

        // Pass ids run from 1 to MaxPassCount. Ids missing from PassInfo get no item, so the list
        // can skip them.
        for (int i = 1; i <= passData.MaxPassCount; i++)
        {
            int lockFlag = -1;

            if (passData.PassInfo.TryGetValue(i, out lockFlag))
            {
                UIPassItem uIPassItem = this.InitLevel(i, lockFlag);

                // If the first open pass is pass 1, curGamePass is forced to 1 and the marker goes
                // there; otherwise the marker follows the saved curGamePass. Example: a new player
                // with unlockedPass 1 and curGamePass 0 ends with curGamePass 1.
                if (i == unlockedPass && unlockedPass == 1)
                {
                    passData.curGamePass = i;
                    pointTf       = uIPassItem.transform;
                    backgroundtTf = uIPassItem.BGEffect_tf;
                }
                else if (i == passData.curGamePass)
                {
                    pointTf       = uIPassItem.transform;
                    backgroundtTf = uIPassItem.BGEffect_tf;
                }
            }
        }

        // InitLevel already places the marker on an item matching curGamePass. curGamePass can
        // change after that item is built, so the final target is placed again here.
        if (pointTf != null && backgroundtTf != null)
        {
            this.SetCurLvPointAni(pointTf, backgroundtTf);
        }
    }

    /// <summary>
    /// Clones a template for one pass, then names and positions it, applies its lock state and
    /// hooks up its click handler.
    /// </summary>
    private UIPassItem InitLevel(int index, int lockFlag)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // OnPassItemsClick matches clicks against this two-digit name: pass 5 becomes
        // LevelItemEX05 and pass 12 becomes LevelItemEX12.
        stringBuilder.AppendFormat("LevelItemEX{0:D2}", index);
        UIPassItem uIPassItem;

        // These pass ids use the boss template and load a boss icon from the pass config's
        // bossIconPath. Every other id uses the plain template.
        if (index == 3 || index == 7 || index == 10 || index == 14 || index == 17 || index == 21)
        {
            uIPassItem = base.AddElement<UIPassItem>(this.LevelBossItem, stringBuilder.ToString());
            uIPassItem.BossIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", ConfigDataT<PassData>.dataMap[index].bossIconPath)));
        }
        else
        {
            uIPassItem = base.AddElement<UIPassItem>(this.LevelItem, stringBuilder.ToString());
        }

        uIPassItem.passId = index;
        // state takes the raw PassInfo value for this pass, and SetPassUI then renders it.
        uIPassItem.state  = lockFlag;
        uIPassItem.SetPassUI();

        // Only the item for curGamePass gets the marker and has its m_BG hidden. Every other item
        // shows m_BG and has its tween disabled.
        if (DataCenter.Instance.PassData.curGamePass == uIPassItem.passId)
        {
            UnityEngine.Transform pointTf       = uIPassItem.transform;
            UnityEngine.Transform backgroundtTf = uIPassItem.BGEffect_tf;

            if (pointTf != null)
            {
                this.SetCurLvPointAni(pointTf, backgroundtTf);
                uIPassItem.m_BG.Hide();
            }
        }
        else
        {
            uIPassItem.m_BG.Show();
            uIPassItem.m_Tween.enabled = false;
        }

        uIPassItem.OnPassItemClick = new UIPassItem.PassDelegate(this.OnPassItemsClick);
        // Items are placed inside Content at the PositionX and PositionY of their PassData config
        // entry, the same PositionY that SetScrollValue scrolls to.
        uIPassItem.SetPosition(new UnityEngine.Vector2(ConfigDataT<PassData>.dataMap[index].PositionX, ConfigDataT<PassData>.dataMap[index].PositionY));
        this.passItems.Add(uIPassItem);
        return uIPassItem;
    }

    private void OnBtnGiftClick(UnityEngine.GameObject go)
    {
        // Dispatch is by button name. BtnBuyGift goes straight to a PayOrder call, while BtnGift1
        // and BtnGift2 each open the gift panel with their own fixed gift id.
        if (go.name.Equals("BtnBuyGift"))
        {
            UICommunicator.instance.PayOrder(29, 20, null, null);
        }
        else
        {
            TDGiftPanelData tDGiftPanelData = null;

            if (go.name.Equals("BtnGift1"))
            {
                tDGiftPanelData = new TDGiftPanelData(28, null, null, null, null);
            }
            else if (go.name.Equals("BtnGift2"))
            {
                tDGiftPanelData = new TDGiftPanelData(29, null, null, null, null);
            }

            TDGiftPanel tDGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(tDGiftPanelData, null);

            if (tDGiftPanel != null)
            {
                tDGiftPanel.Show();
            }
        }
    }

    /// <summary>
    /// Handles a click on any pass item. PassItemManager.SelectPassItem decides whether the clicked
    /// pass can be selected.
    /// </summary>
    private void OnPassItemsClick(UnityEngine.GameObject go)
    {
        // Every item except the clicked one shows m_BG and stops its tween. This reset happens
        // before the code knows whether the click is accepted.
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        int        clickedPassId = -1;
        UIPassItem onItem   = null;
        System.Collections.Generic.List<UIPassItem>.Enumerator enumerator = this.passItems.GetEnumerator();

        while (enumerator.MoveNext())
        {
            UIPassItem current = enumerator.Current;

            // If several items share the clicked name, the last one in the list wins; if none
            // matches, clickedPassId stays -1.
            if (go.name.Equals(current.gameObject.name))
            {
                clickedPassId = current.passId;
                onItem = current;
            }
            else
            {
                current.m_BG.Show();
                current.m_Tween.enabled = false;
            }
        }

        // A result of -1 from SelectPassItem means the level is locked. In that case clickedPassId and
        // onItem can still be -1 and null, and they are not used in that branch.
        if (MonoSingleton<PassItemManager>.Instance.SelectPassItem(clickedPassId) != -1)
        {
            PassDataHandle passData = DataCenter.Instance.PassData;
            // curGamePass is written before m_PassInfo.ShowInfo, which reads it to choose the
            // missions and rewards to show.
            passData.curGamePass = clickedPassId;
            UnityEngine.Transform tf = onItem.transform;
            UnityEngine.Transform bg = onItem.BGEffect_tf;
            onItem.m_BG.Hide();
            this.m_PassInfo.ShowInfo();

            if (tf != null)
            {
                this.SetCurLvPointAni(tf, bg);
            }
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "当前关卡未解锁", null);
            // This re-highlights the current level by list index curGamePass - 1. That assumes
            // passItems holds levels 1..n in order with no gaps. The tutorial (pass 0) has no item.
            if (DataCenter.Instance.PassData.curGamePass > 0)
            {
                this.passItems[DataCenter.Instance.PassData.curGamePass - 1].m_BG.Hide();
                this.passItems[DataCenter.Instance.PassData.curGamePass - 1].m_Tween.enabled = true;
            }
        }
    }

    /// <summary>
    /// Moves the single current-pass marker onto a pass item and restarts its scale tween.
    /// </summary>
    private void SetCurLvPointAni(UnityEngine.Transform targetTran, UnityEngine.Transform parents)
    {
        // The marker is re-parented under the item's BGEffect_tf and made the first sibling. UGUI
        // draws siblings in order, so it renders behind that node's other children.
        this.CurLvPoint.gameObject.transform.SetParent(parents);
        this.CurLvPoint.transform.SetAsFirstSibling();
        this.CurLvPoint.gameObject.SetActive(true);
        // SetParent keeps the old world placement by default. Resetting local position and scale
        // centers the marker on its new parent at normal size.
        this.CurLvPoint.gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
        this.CurLvPoint.gameObject.transform.localScale = UnityEngine.Vector3.one;
        // Runs after SetActive(true) so that the marker's renderers are active when
        // ParticleRendererLayer collects them.
        this.ParticleRendererLayer(this.CurLvPoint.gameObject, this);
        this.m_ImageTween.ResetToBeginning();
        this.m_ImageTween.PlayForward();
    }

    /// <summary>
    /// Copies uiBoxBase's canvas sorting layer and order onto every Renderer under go, so non-UI
    /// renderers such as particles draw at that canvas's depth. GetComponentsInChildren without
    /// arguments skips inactive objects, so renderers that are inactive at call time keep their old
    /// values.
    /// </summary>
    public void ParticleRendererLayer(UnityEngine.GameObject go, UIBoxBase uiBoxBase)
    {
        UnityEngine.Renderer[] componentsInChildren = go.GetComponentsInChildren<UnityEngine.Renderer>();

        if (componentsInChildren != null && uiBoxBase != null)
        {
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                UnityEngine.Renderer renderer = componentsInChildren[i];
                renderer.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                renderer.sortingOrder     = uiBoxBase.pCanvas.sortingOrder;
            }
        }
    }

    private void OnBtnClick(UnityEngine.GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);

        // BackBtn hides this screen and shows the main panel.
        if (go.name.Equals("BackBtn"))
        {
            this.Hide();
            TDMainPanel tDMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>(null, null);

            if (null != tDMainPanel)
            {
                tDMainPanel.Show();
            }
        }
        else if (go.name.Equals("BeginBtn"))
        {
            // Any guide panel is hidden and deleted before the game starts, so a tutorial step
            // begun in OnShow does not outlive this screen.
            TDGuidePanel tDGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel>(null, null);

            if (tDGuidePanel != null)
            {
                tDGuidePanel.Hide();
                UIManager.Instance.DeleteUI(tDGuidePanel);
            }

            // If BeginBtn has its own Canvas, overrideSorting is cleared so the button goes back
            // to its parent canvas's sorting order.
            UnityEngine.Canvas canvas = go.GetComponent<UnityEngine.Canvas>();

            if (canvas != null)
            {
                canvas.overrideSorting = false;
            }

            this.StartGame();
        }
        else if (go.name.Equals("RoleInfoBtn"))
        {
            this.m_RoleInfo.Show();
        }
        else if (go.name.Equals("GongLueBtn"))
        {
            this.m_GongLue.Show();
        }
    }

    private void StartGameAction()
    {
        AudioManager.Instance.PlayAudio("kaishi", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);

        // During the tutorial (TDGuideStep 1), the game state switches to GSGame directly, with no
        // energy check or spend.
        if (DataCenter.Instance.PlayerData.TDGuideStep == 1)
        {
            GameStateManager.Instance.ChangeGS<GSGame>();
        }
        else if (DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownenergy] >= SingletonNoMono<TDGameGlobalData>.Instance.energyPassConsume)
        {
            // With enough energy, owned energy is at least energyPassConsume (for example, 5 owned
            // against a cost of 5 passes). The pass being started is recorded as LastLevelGamePass
            // before EnergyManager acts, and then the pass data is saved.
            DataCenter.Instance.PassData.LastLevelGamePass = DataCenter.Instance.PassData.curGamePass;
            EnergyManager.Instance.EneryPassInfoAction();
            DataCenter.Instance.PassData.SaveConfigData();
        }
        else
        {
            // With too little energy, confirming the tip opens gift panel 9. The callback given to
            // it calls StartGameAction again, which re-checks energy from the start.
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足", delegate
            {
                TDGiftPanelData tDGiftPanelData = new TDGiftPanelData(9, null, delegate
                {
                    this.StartGameAction();
                }, null, null);
                TDGiftPanel tDGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(tDGiftPanelData, null);

                if (tDGiftPanel != null)
                {
                    tDGiftPanel.Show();
                }
            });
        }
    }

    /// <summary>
    /// Role lock is checked before energy, so a locked onShowRoleID never reaches StartGameAction.
    /// Confirming the tip opens the buy-role panel for that role, with this panel as its BackUI
    /// target.
    /// </summary>
    public void StartGame()
    {
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(this.onShowRoleID))
        {
            this.StartGameAction();
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "角色未解锁", delegate
            {
                TDBuyRolePanel tDBuyRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(this.onShowRoleID, null);

                if (tDBuyRolePanel != null)
                {
                    tDBuyRolePanel.BackUI(this);
                    tDBuyRolePanel.Show();
                }
            });
        }
    }

    /// <summary>
    /// Rebuilds the role preview from onShowRoleID. The old RenderIdleUnit is released first so
    /// previews do not pile up. A new one then draws the role at 1.5 scale, with its weapon, into
    /// RoleInfoBtn's RawImage.
    /// </summary>
    public void RoleShow()
    {
        if (this.m_IdlesUnit != null)
        {
            this.m_IdlesUnit.ReleaseSourse();
        }

        this.m_IdlesUnit = new RenderIdleUnit(this.m_BtnRoleInfo.GetElement<UIRawImage>("RawImage"));
        this.m_IdlesUnit.ClearIdles(-1.15f);
        UnityEngine.Animator animator = this.m_IdlesUnit.AddIdle(this.onShowRoleID, new UnityEngine.Vector3(0f, -2f, 0f));
        animator.transform.localScale = new UnityEngine.Vector3(1.5f, 1.5f, 1.5f);
        this.m_IdlesUnit.CreateWeapon(this.onShowRoleID, UnityEngine.Vector3.zero);

        // The Unlcok overlay on RoleInfoBtn is shown only while the previewed role is locked.
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(this.onShowRoleID))
        {
            this.m_BtnRoleInfo.GetElement<UIImage>("Unlcok").Hide();
        }
        else
        {
            this.m_BtnRoleInfo.GetElement<UIImage>("Unlcok").Show();
        }

        // The level text reads RoleLevelDic for onShowRoleID, so every role that can be previewed
        // needs an entry there.
        this.m_RoleLvText.SetText(string.Format("{0}\n级", DataCenter.Instance.RoleDataHandle.RoleLevelDic[this.onShowRoleID]));
    }

    /// <summary>
    /// Public entry point that only calls RoleShow.
    /// </summary>
    public void ShowUnlockRole()
    {
        this.RoleShow();
    }

    /// <summary>
    /// Popup listing every role icon under RoleIcons. Picking an unlocked icon changes the panel's
    /// previewed role; picking a locked one routes to the buy-role panel.
    /// </summary>
    private class RoleInfo : UIButton
    {
        private UIText m_Title;

        private UIText m_BtnSureText;

        private int onShowRoleID;

        /// <summary>
        /// Items collected in OnShow and refreshed together whenever any icon is chosen.
        /// </summary>
        private System.Collections.Generic.List<TDPassSelectPanel.RoleInfo.Item> m_ItemList = new System.Collections.Generic.List<TDPassSelectPanel.RoleInfo.Item>();

        protected override void OnCreate()
        {
            base.OnCreate();
            base.GetElement<UIButton>("BtnClose").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnCloseClick));
            base.GetElement<UIButton>("BtnSure").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnSureClick));
            base.GetElement<UIButton>("BtnConfrim").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnCloseClick));
            this.m_Title = base.GetElement<UIText>("Title");
            this.m_BtnSureText = base.GetElement<UIText>("BtnSure/Text");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The list is rebuilt on each show: every child of RoleIcons gets an Item component,
            // is created and shown, and reports clicks through OnRoleIconClick. Child names must
            // be numeric role ids, because Item parses them with int.Parse.
            this.m_ItemList.Clear();
            UnityEngine.Transform roleIcons = base.transform.Find("RoleIcons");

            for (int i = 0; i < roleIcons.childCount; i++)
            {
                TDPassSelectPanel.RoleInfo.Item item = roleIcons.GetChild(i).gameObject.AddComponent<TDPassSelectPanel.RoleInfo.Item>();
                item.Create();
                item.Show();
                item.OnBtnClick = new TDPassSelectPanel.RoleInfo.Item.OnBtnClickVoid(this.OnRoleIconClick);
                this.m_ItemList.Add(item);
            }

            // The button text depends on Buy_Function: values 1, 2 and 3 each pick a label, and
            // any other value leaves the text unchanged.
            if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
            {
                this.m_BtnSureText.SetText(string.Format("30元{0}", "立即领取"));
            }
            else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
            {
                this.m_BtnSureText.SetText(string.Format("30元{0}", "立即选购"));
            }
            else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 3)
            {
                this.m_BtnSureText.SetText(string.Format("30元{0}", "立即购买"));
            }

            this.m_Title.SetText("出战信息");
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        private void OnBtnCloseClick(UnityEngine.GameObject go)
        {
            AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
            this.Hide();
        }

        private void OnBtnSureClick(UnityEngine.GameObject go)
        {
            AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
            // PayOrder is issued only when the level-select page can be obtained.
            TDPassSelectPanel tDPassSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPassSelectPanel>(null, null);

            if (tDPassSelectPanel != null)
            {
                UICommunicator.instance.PayOrder(29, 20, null, null);
            }
        }

        private void OnRoleIconClick()
        {
            // Every icon is refreshed so the selection highlight moves to the new role. The panel
            // then rebuilds its preview for the new OnShowRoleID.
            for (int i = 0; i < this.m_ItemList.Count; i++)
            {
                this.m_ItemList[i].UIRefresh();
            }

            TDPassSelectPanel tDPassSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPassSelectPanel>(null, null);

            if (tDPassSelectPanel != null)
            {
                tDPassSelectPanel.RoleShow();
            }
        }

        /// <summary>
        /// One role icon; its GameObject name is the role id.
        /// </summary>
        private class Item : UIButton
        {
            public TDPassSelectPanel.RoleInfo.Item.OnBtnClickVoid OnBtnClick;

            private UIImage m_Selected;

            private UIImage m_Flag;

            private UnityEngine.Transform m_Unlock;

            /// <summary>
            /// Looked up in OnShow, so OnClick and UIRefresh depend on OnShow having run first.
            /// </summary>
            private TDPassSelectPanel pass_select_panel;

            protected override void OnCreate()
            {
                base.OnCreate();
                this.m_Selected = base.GetElement<UIImage>("Selected");
                this.m_Flag = base.GetElement<UIImage>("Flag");
                this.m_Unlock = base.transform.Find("Unlock");
                base.OnBindEventClick(new UIButton.VoidDelegate(this.OnClick));
            }

            private void OnClick(UnityEngine.GameObject go)
            {
                AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
                // int.Parse throws FormatException if the icon's name is not a whole number.
                int roleID = int.Parse(base.transform.name);

                // Three outcomes. An unlocked role other than the current one becomes both
                // curRoleID and the panel's OnShowRoleID and notifies the list. Clicking the
                // current role again does nothing. A locked role opens the buy-role panel.
                if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(roleID) && this.pass_select_panel.OnShowRoleID != roleID)
                {
                    DataCenter.Instance.RoleDataHandle.curRoleID = roleID;
                    this.pass_select_panel.OnShowRoleID = roleID;

                    if (this.OnBtnClick != null)
                    {
                        this.OnBtnClick();
                    }
                }
                else if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(roleID))
                {
                    // The buy-role panel gets the level-select panel as its BackUI target. Both
                    // this popup and the level-select panel are hidden before the buy-role panel
                    // is shown.
                    TDBuyRolePanel tDBuyRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(roleID, null);

                    if (tDBuyRolePanel != null)
                    {
                        TDPassSelectPanel tDPassSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPassSelectPanel>(null, null);

                        if (tDPassSelectPanel != null)
                        {
                            tDBuyRolePanel.BackUI(tDPassSelectPanel);
                            tDPassSelectPanel.m_RoleInfo.Hide();
                            tDPassSelectPanel.Hide();
                        }

                        tDBuyRolePanel.Show();
                    }
                }
            }

            protected override void OnShow()
            {
                base.OnShow();
                this.pass_select_panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPassSelectPanel>(null, null);
                this.UIRefresh();
            }

            public void UIRefresh()
            {
                int roleID = int.Parse(base.transform.name);

                // The Unlock child is visible only while the role is locked.
                if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(roleID))
                {
                    this.m_Unlock.gameObject.SetActive(false);
                }
                else
                {
                    this.m_Unlock.gameObject.SetActive(true);
                }

                // Selected and Flag are shown only on the icon of the previewed role, and only
                // when that role is unlocked. Every other case hides both.
                if (this.pass_select_panel.OnShowRoleID == roleID)
                {
                    if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(this.pass_select_panel.OnShowRoleID))
                    {
                        this.m_Selected.Show();
                        this.m_Flag.Show();
                    }
                    else
                    {
                        this.m_Selected.Hide();
                        this.m_Flag.Hide();
                    }
                }
                else
                {
                    this.m_Selected.Hide();
                    this.m_Flag.Hide();
                }
            }

            public delegate void OnBtnClickVoid();
        }
    }

    /// <summary>
    /// Shows the three missions and the merged star rewards for the pass in curGamePass. Its items
    /// are added dynamically and removed on hide and at the start of each ShowInfo.
    /// </summary>
    private class PassInfo : UIButton
    {
        private UnityEngine.Transform m_Content;

        private UnityEngine.Transform m_Reward;

        private UnityEngine.Transform m_ContentItem;

        private UnityEngine.Transform m_RewardItem;

        private UIText m_Title;

        protected override void OnCreate()
        {
            base.OnCreate();
            this.m_Content = base.transform.Find("Content");
            this.m_Reward = base.transform.Find("Reward");
            this.m_ContentItem = base.transform.Find("Content/Item");
            this.m_RewardItem = base.transform.Find("Reward/Item");
            this.m_Title = base.GetElement<UIText>("Title");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        private void OnBtnCloseClick(UnityEngine.GameObject go)
        {
            this.Hide();
        }

        protected override void OnHide()
        {
            base.OnHide();
            base.RemoveDynamicElements(true, 0);
        }

        public void ShowInfo()
        {
            // Previous clones are removed and the two templates deactivated first. Only the clones
            // made below are then visible, since each one activates itself in its own ShowInfo.
            base.RemoveDynamicElements(true, 0);
            this.m_ContentItem.gameObject.SetActive(false);
            this.m_RewardItem.gameObject.SetActive(false);
            // Config is looked up by curGamePass; its mission and one-time reward arrays are read
            // at indices 0 to 2 below.
            int key = DataCenter.Instance.PassData.curGamePass;
            PassData passData = ConfigDataT<PassData>.dataMap[key];

            // Exactly three mission rows are built. Row i pairs missionID[i] and missionValue[i]
            // with disposableRewardID[i] and disposableRewardValue[i].
            for (int i = 0; i < 3; i++)
            {
                TDPassSelectPanel.PassInfo.ContentItem contentItem = base.AddElement<TDPassSelectPanel.PassInfo.ContentItem>(this.m_ContentItem.gameObject, "ContentItem" + i);
                contentItem.transform.SetParent(this.m_Content);
                contentItem.transform.localScale = UnityEngine.Vector3.one;
                contentItem.ShowInfo(passData.missionID[i], passData.missionValue[i], passData.disposableRewardID[i], passData.disposableRewardValue[i], i);
            }

            // Rewards from the one-, two- and three-star tables are merged by key, and the first
            // occurrence wins, so a repeated item keeps the value from the lowest tier. Example:
            // one-star {5:10} and two-star {5:20, 7:1} merge to {5:10, 7:1}.
            System.Collections.Generic.Dictionary<int, int> dictionary = new System.Collections.Generic.Dictionary<int, int>();

            foreach (System.Collections.Generic.KeyValuePair<int, int> current in ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].oneStarReward)
            {
                if (!dictionary.ContainsKey(current.Key))
                {
                    dictionary.Add(current.Key, current.Value);
                }
            }

            foreach (System.Collections.Generic.KeyValuePair<int, int> reward in ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].twoStarReward)
            {
                if (!dictionary.ContainsKey(reward.Key))
                {
                    dictionary.Add(reward.Key, reward.Value);
                }
            }

            foreach (System.Collections.Generic.KeyValuePair<int, int> reward in ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].threeStarReward)
            {
                if (!dictionary.ContainsKey(reward.Key))
                {
                    dictionary.Add(reward.Key, reward.Value);
                }
            }

            if (dictionary.Count > 0)
            {
                System.Collections.Generic.Dictionary<int, int>.Enumerator rewardEnumerator = dictionary.GetEnumerator();

                while (rewardEnumerator.MoveNext())
                {
                    System.Collections.Generic.KeyValuePair<int, int> reward = rewardEnumerator.Current;
                    // Each reward gets one icon, named by its key and placed under Reward at 0.8
                    // scale. The names are unique because the merge removed duplicate keys.
                    TDPassSelectPanel.PassInfo.RewardItem rewardItem = base
                                                                       .AddElement<TDPassSelectPanel.PassInfo.RewardItem>(this.m_RewardItem.gameObject,
                                                                                                                          "RewardItem" + reward.Key);
                    rewardItem.transform.SetParent(this.m_Reward);
                    rewardItem.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);
                    rewardItem.ShowInfo(reward.Key);
                }
            }
        }

        /// <summary>
        /// One mission row whose button follows m_State: 0 starts the game, 1 claims the reward,
        /// and 2 hides the button and shows the completed mark.
        /// </summary>
        private class ContentItem : UIButton
        {
            private UIText m_Des;

            private UIText m_Value;

            private UIImage m_Type;

            private UIButton m_Btn;

            private UIText m_BtnText;

            private UIImage m_Completed;

            private int m_State;

            private int m_RewardID;

            private int m_RewardValue;

            /// <summary>
            /// Holds the row index 0..2 passed as index, not the mission config id. It locates this
            /// row's slot in TDPassTaskState.
            /// </summary>
            private int m_MissionID;

            protected override void OnCreate()
            {
                base.OnCreate();
                this.m_Des = base.GetElement<UIText>("Des");
                this.m_Value = base.GetElement<UIText>("Value");
                this.m_Type = base.GetElement<UIImage>("Type");
                this.m_Btn = base.GetElement<UIButton>("Btn");
                this.m_BtnText = this.m_Btn.GetElement<UIText>("Text");
                this.m_Completed = base.GetElement<UIImage>("Completed");
                this.m_Btn.OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
            }

            public void ShowInfo(int id, int value, int rewardID, int rewardValue, int index)
            {
                base.gameObject.SetActive(true);
                this.m_RewardID = rewardID;
                this.m_RewardValue = rewardValue;
                // missionContent is a format string whose {0} receives the mission's target value.
                this.m_Des.SetText(string.Format(ConfigDataT<TDPassMissionType>.dataMap[id].missionContent, value));
                this.m_Value.SetText(rewardValue.ToString());
                this.m_Type.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", rewardID)));
                this.m_MissionID = index;
                // State is read from TDPassTaskState[pass][row][row + 1], so row 0 reads inner key
                // 1 and row 2 reads inner key 3.
                this.m_State = DataCenter.Instance.PlayerData.TDPassTaskState[DataCenter.Instance.PassData.curGamePass][index][index + 1];
                this.UIRefresh();
            }

            private void OnBtnClick(UnityEngine.GameObject go)
            {
                // State 0 asks the level-select panel to start the game, which goes through the
                // role and energy checks in StartGame.
                if (this.m_State == 0)
                {
                    GameStateManager.Instance.pCurrentGS.GetUIPage<TDPassSelectPanel>().StartGame();
                }
                else if (this.m_State == 1)
                {
                    // State 1 shows the reward in the get-prop panel, marks the row as claimed (2)
                    // in both player data and the local state, adds the prop and refreshes. The
                    // button is then hidden, so a second click on this row does not claim again.
                    System.Collections.Generic.Dictionary<int, int> dictionary = new System.Collections.Generic.Dictionary<int, int>();
                    dictionary.Add(this.m_RewardID, this.m_RewardValue);
                    TDGetPropContextInfo info = new TDGetPropContextInfo(dictionary, new System.Collections.Generic.Dictionary<int, int>(), null, false, "Image/TDIcons/GetPanelTitle");
                    TDGetPropPanel       getPropPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info, null);

                    if (getPropPanel != null)
                    {
                        getPropPanel.Show();
                    }

                    DataCenter.Instance.PlayerData.TDPassTaskState[DataCenter.Instance.PassData.curGamePass][this.m_MissionID][this.m_MissionID + 1] = 2;
                    this.m_State = 2;
                    DataCenter.Instance.PlayerData.AddProp(this.m_RewardID, this.m_RewardValue);
                    this.UIRefresh();
                }
            }

            /// <summary>
            /// An m_State outside 0..2 leaves the row's visuals unchanged.
            /// </summary>
            private void UIRefresh()
            {
                if (this.m_State == 0)
                {
                    this.m_Completed.gameObject.SetActive(false);
                    this.m_Btn.gameObject.SetActive(true);
                    this.m_Btn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", "btn_blue1")));
                    this.m_BtnText.SetText("<color=#005080FF>去完成</color>");
                }
                else if (this.m_State == 1)
                {
                    this.m_Completed.gameObject.SetActive(false);
                    this.m_Btn.gameObject.SetActive(true);
                    this.m_Btn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", "btn_yellow0")));
                    this.m_BtnText.SetText("<color=#824D3EFF>领取奖励</color>");
                }
                else if (this.m_State == 2)
                {
                    this.m_Completed.gameObject.SetActive(true);
                    this.m_Btn.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reward icon loaded from Image/TDIcons by the reward's item id.
        /// </summary>
        private class RewardItem : UIButton
        {
            private UIImage m_Icon;

            protected override void OnCreate()
            {
                base.OnCreate();
                this.m_Icon = base.GetElement<UIImage>("Icon");
            }

            public void ShowInfo(int id)
            {
                base.gameObject.SetActive(true);
                this.m_Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", id)));
            }
        }
    }

    /// <summary>
    /// Five-page viewer. Point1..Point5 mark the pages, the Point marker jumps to the current one,
    /// and content loads the Image/GongLue image numbered index + 1.
    /// </summary>
    private class GongLue : UIButton
    {
        private UIImage content;

        private UnityEngine.Transform point;

        /// <summary>
        /// Current page, 0..pointList.Count - 1. It starts at 0 and is kept across hides.
        /// </summary>
        private int index;

        private System.Collections.Generic.List<UnityEngine.Transform> pointList = new System.Collections.Generic.List<UnityEngine.Transform>();

        protected override void OnCreate()
        {
            base.OnCreate();
            this.content = base.GetElement<UIImage>("content");
            this.pointList.Add(base.GetElement<UIImage>("Point1").transform);
            this.pointList.Add(base.GetElement<UIImage>("Point2").transform);
            this.pointList.Add(base.GetElement<UIImage>("Point3").transform);
            this.pointList.Add(base.GetElement<UIImage>("Point4").transform);
            this.pointList.Add(base.GetElement<UIImage>("Point5").transform);
            this.point = base.GetElement<UIImage>("Point").transform;
            base.GetElement<UIButton>("BtnClose").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
            base.GetElement<UIButton>("BtnLeft").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
            base.GetElement<UIButton>("BtnRight").OnBindEventClick(new UIButton.VoidDelegate(this.OnBtnClick));
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        private void OnBtnClick(UnityEngine.GameObject go)
        {
            switch (go.name)
            {
            case "BtnClose":
                this.Hide();
                break;

            case "BtnLeft":
                // Left wraps from the first page to the last: with five points, index 0 becomes 4
                // and page image 5 loads.
                if (this.index <= 0)
                {
                    this.index = this.pointList.Count - 1;
                }
                else
                {
                    this.index--;
                }

                this.point.localPosition = this.pointList[this.index].localPosition;
                this.content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/GongLue/{0}", this.index + 1)));
                break;

            case "BtnRight":
                // Right wraps from the last page back to index 0, showing page image 1.
                if (this.index >= this.pointList.Count - 1)
                {
                    this.index = 0;
                }
                else
                {
                    this.index++;
                }

                this.point.localPosition = this.pointList[this.index].localPosition;
                this.content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/GongLue/{0}", this.index + 1)));
                break;
            }
        }
    }
}
