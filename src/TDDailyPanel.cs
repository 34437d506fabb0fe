/*
 * Runs the daily sign-in screen. It shows reward cells for config days 0 to 5, a list of rewards
 * for config day 6, and buttons for gifts and purchases. OnShow sets the buy label, registers for
 * purchase notifications, hides the main panel's bottom bar, builds the reward items and picks
 * gift button art from the unlock state. OnHide undoes all of this and destroys every object
 * InitItems created. Confirming sign-in stamps today's date, marks SignDay, saves, grants the
 * rewards (doubled for VIP), updates the cells through WasGet and records login task progress.
 * Successful purchases of types 9 and 12 switch the gift art the same way OnShow does.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TDDailyPanel : UIBoxBase, IPurchase
{
    UIButton m_BtnSure;
    UIButton m_BtnClose;
    UIButton m_BtnBack;
    /// <summary>
    /// m_Item is the object passed to AddElement for each day cell. OnShow deactivates it after the
    /// cells are built.
    /// </summary>
    GameObject m_Item;
    Transform m_ItemView;
    Transform m_Day7ItemView;
    UIButton m_BtnVip;
    UIButton m_BtnGift2;
    UIButton m_BtnGift3;
    UIText m_BuyBtnText;

    /// <summary>
    /// Holds the six day cells from the latest InitItems, in index order. OnButtonSureClick relies
    /// on that order to call WasGet with each cell's index.
    /// </summary>
    List<Item> m_ItemList = new List<Item>();

    /// <summary>
    /// Holds every object InitItems creates, both day cells and day 6 entries. OnHide destroys them
    /// all, so repeated shows do not stack duplicates under the two views.
    /// </summary>
    List<GameObject> m_AllItemList = new List<GameObject>();
    /// <summary>
    /// Back and Close share one handler. All five gift-style buttons share OnButtonGiftClick, which
    /// dispatches on the clicked object's name. The names BtnGift1 to BtnGift4 and buy must
    /// therefore stay as they are in the prefab.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        this.m_BtnBack = base.GetElement<UIButton>("BG/BtnBack");
        this.m_BtnBack.OnBindEventClick(this.OnButtonBackClick);
        this.m_BtnClose = base.GetElement<UIButton>("BG/BtnClose");
        this.m_BtnClose.OnBindEventClick(this.OnButtonBackClick);
        this.m_BtnSure = base.GetElement<UIButton>("BG/BtnSure");
        this.m_BtnSure.OnBindEventClick(this.OnButtonSureClick);

        m_Item = base.transform.Find("BG/Item").gameObject;

        m_ItemView = base.transform.Find("BG/ItemView");
        m_Day7ItemView = base.transform.Find("BG/Day7ItemView/context");

        m_BtnVip = base.GetElement<UIButton>("BG/BtnVIP");
        m_BtnVip.OnBindEventClick(OnBtnVipClick);

        base.GetElement<UIButton>("BG/BtnGift1").OnBindEventClick(OnButtonGiftClick);
        m_BtnGift2 = base.GetElement<UIButton>("BG/BtnGift2");
        m_BtnGift2.OnBindEventClick(OnButtonGiftClick);
        m_BtnGift3 = base.GetElement<UIButton>("BG/BtnGift3");
        m_BtnGift3.OnBindEventClick(OnButtonGiftClick);


        base.GetElement<UIButton>("BG/BtnGift4").OnBindEventClick(OnButtonGiftClick);
        base.GetElement<UIButton>("BG/Gift/buy").OnBindEventClick(OnButtonGiftClick);

        m_BuyBtnText = base.GetElement<UIText>("BG/Gift/buy/des");

    }
    protected override void OnShow()
    {
        base.OnShow();
        // The buy label is chosen from three texts by the Buy_Function result: 1, 2, or anything
        // else.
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
        // This registration is paired with UnRegisterNotify in OnHide.
        PurchaseManager.Instance.RegisterNotify(this);
        // Only VIP players get the alternate sprite and the extra child image, which is resized to
        // its new sprite.
        if (DataCenter.Instance.PlayerData.Vip > 0)
        {
            m_BtnVip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TDIcons/26"));
            m_BtnVip.GetElement<UIImage>("Image").Show();
            m_BtnVip.GetElement<UIImage>("Image").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TDGiftName/26"));
            m_BtnVip.GetElement<UIImage>("Image").image.SetNativeSize();
        }

        // The main panel's bottom bar is hidden while this panel is showing and restored in
        // OnHide.
        TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (mainPanel != null)
        {
            mainPanel.SetBottomBarShow(false);
        }
        // m_Item is deactivated only after InitItems has used it, so only the created cells are
        // visible.
        InitItems();
        m_Item.SetActive(false);
        // These branches use the same sprites and child toggles as onPurchaseSuccessed for types 9
        // and 12.
        if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
        {
            m_BtnGift2.GetElement<UIImage>("role").Hide();
            m_BtnGift2.GetElement<UIImage>("diamond").Show();
            m_BtnGift2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 3)));
        }
        else
        {
            m_BtnGift2.GetElement<UIImage>("role").Show();
            m_BtnGift2.GetElement<UIImage>("diamond").Hide();
            m_BtnGift2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 34)));
        }
        if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
        {
            m_BtnGift3.GetElement<UIImage>("weapon").Hide();
            m_BtnGift3.GetElement<UIImage>("cao").Show();
            m_BtnGift3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 10)));
        }
        else
        {
            m_BtnGift3.GetElement<UIImage>("weapon").Show();
            m_BtnGift3.GetElement<UIImage>("cao").Hide();
            m_BtnGift3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 33)));

        }
        // When today's sign-in is not done yet, Back and Close are hidden. The player then has to
        // confirm first, and OnButtonSureClick shows them again.
        if (DataCenter.Instance.PlayerData.DailyDayCheck(DataCenter.Instance.PlayerData.SignDay))
        {
            m_BtnBack.Show();
            m_BtnClose.Show();
        }
        else
        {
            m_BtnBack.Hide();
            m_BtnClose.Hide();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (mainPanel != null)
        {
            mainPanel.SetBottomBarShow(true);
        }

        // Destroys everything InitItems created. The next OnShow rebuilds it all from config.
        for (int i = 0; i < m_AllItemList.Count; i++)
        {
            GameObject.Destroy(m_AllItemList[i]);
        }
        m_AllItemList.Clear();       
    }

    /// <summary>
    /// Hides the panel, then continues the guide at step 1 when the player is on the first unlocked
    /// pass at guide step 1. Otherwise it returns to the main panel.
    /// </summary>
    private void OnButtonBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
            EnumDataDef.AudioType.Sound);
        Hide();
        if (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)
        {
            TDGuidePanel tDGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel>();
            if (tDGuidePanel != null)
            {
                tDGuidePanel.Show();
                tDGuidePanel.StartGuideStep1();
            }
        }
        else
        {
            TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
            if (null != mainPanel)
            {
                mainPanel.Show();
            }
        }
    }


    private void OnButtonSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
            EnumDataDef.AudioType.Sound);
        PlayerData player = DataCenter.Instance.PlayerData;
        Umeng.Analytics.Event("daily_panel_confirm");
        //未签到 允许签到
        if (!player.DailyDayCheck(player.SignDay))
        {
            m_BtnBack.Show();
            m_BtnClose.Show();
            // Today's year and day of year are stored before SignDay is marked and the data saved,
            // so the saved config holds both.
            DataCenter.Instance.PlayerData.LandGameYear = System.DateTime.Now.Year;
            DataCenter.Instance.PlayerData.LandGameDay = System.DateTime.Now.DayOfYear;
            player.DailyStateAdd(player.SignDay);
            DataCenter.Instance.PlayerData.SaveConfigData();
            //签到道具展示
            Dictionary<int, int> dicData = new Dictionary<int, int>();
            // Copies the SignDay rewards from config, doubling each count for VIP players; for
            // example, 50 becomes 100. The same dicData feeds both the popup and AddProp, so the
            // amounts shown equal the amounts granted.
            foreach (KeyValuePair<int, int> pair in ConfigDataT<TDDailyData>.dataMap[player.SignDay].rewardItem)
            {
                dicData[pair.Key] = (DataCenter.Instance.PlayerData.Vip > 0) ? (pair.Value * 2) : pair.Value;
            }
            TDGetPropContextInfo propInfo = new TDGetPropContextInfo(dicData, new Dictionary<int, int>(), null, false, "Image/TDIcons/GetPanelTitle");
            TDGetPropPanel propPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(propInfo);
            if (propPanel != null)
            {
                propPanel.Show();
            }

            foreach (KeyValuePair<int, int> pair in dicData)
            {
                DataCenter.Instance.PlayerData.AddProp(pair.Key, pair.Value);
            }

            // Each cell gets its own index and SignDay. The cell matching SignDay turns into
            // claimed, and the next cell is highlighted; when SignDay is 6, cell 0 is the next
            // one.
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].WasGet(i, player.SignDay);
            }
            //--领取奖励。
            TDTaskLogic taskLagic = new TDTaskLogic();
            TDTaskLagicSaveInfo taskInfo = new TDTaskLagicSaveInfo();
            taskInfo.m_CollectFruitNum = 0;
            taskInfo.m_FiveStarTaskNum = 0;
            taskInfo.m_KillMonsterNum = 0;
            taskInfo.m_LoginReward = 1;
            taskInfo.m_PassNum = 0;
            taskInfo.m_ThreeStarPassNum = 0;
            taskInfo.m_UpgradeEquipmentNum = 0;
            taskInfo.m_UpgradeRoleNum = 0;
            taskLagic.LogicSaveAction(taskInfo, DataCenter.Instance.PlayerData.TDShowTaskID);
            // Hiding runs OnHide, which restores the bottom bar and destroys the created items.
            Hide();
        }
        else
        {
            // A second confirm on the same day only shows a tip; nothing is granted.
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "今天已领取");
        }
        return;
    }

    /// <summary>
    /// VIP players open the gift panel for id 26 on top of this panel. Other players leave this
    /// panel and see the VIP panel instead.
    /// </summary>
    private void OnBtnVipClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        if (DataCenter.Instance.PlayerData.Vip > 0)
        {
            Umeng.Analytics.Event("daily_panel_wulinmeng");
            TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
            if (mainPanel != null)
            {//武林盟
                TDGiftPanelData data = new TDGiftPanelData(26, null, null, null, null);
                TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
        }
        else
        {
            Umeng.Analytics.Event("daily_panel_vip");
            TDVIPPanel tDVIPPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDVIPPanel>();
            if (tDVIPPanel != null)
            {
                Hide();
                tDVIPPanel.Show();
            }
        }
    }

    /// <summary>
    /// Builds six day cells named Item00 to Item05, so i = 3 gives "Item03", each filled from
    /// config 0 to 5. It then adds one entry per config 6 reward and shows the double badge only
    /// for VIP. Every created object is added to m_AllItemList for OnHide.
    /// </summary>
    private void InitItems()
    {
        m_ItemList.Clear();

        for (int i = 0; i < 6; i++)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Item0{0}", i);
            Item item = this.AddElement<Item>(m_Item, sb.ToString());

            item.transform.SetParent(m_ItemView);
            item.transform.localScale = Vector3.one;
            item.SetUI(ConfigDataT<TDDailyData>.dataMap[i].rewardItem, i, DataCenter.Instance.PlayerData.SignDay);
            item.Show();
            m_ItemList.Add(item);

            m_AllItemList.Add(item.gameObject);
        }

        // Each entry is instantiated from the child named Item and parented under the same context
        // transform. Unity names clones "Item(Clone)", so Find("Item") keeps returning the
        // template.
        foreach (KeyValuePair<int, int> pair in ConfigDataT<TDDailyData>.dataMap[6].rewardItem)
        {
            GameObject gameObj = Instantiate(m_Day7ItemView.Find("Item").gameObject);
            gameObj.transform.SetParent(m_Day7ItemView);
            gameObj.transform.localScale = Vector3.one;
            gameObj.transform.Find("icon").GetComponent<Image>().sprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", pair.Key));
            gameObj.transform.Find("count").GetComponent<Text>().text = pair.Value.ToString();
            gameObj.SetActive(true);

            m_AllItemList.Add(gameObj);
        }

        if (DataCenter.Instance.PlayerData.Vip > 0)
        {
            base.transform.Find("BG/Day7ItemView/double").gameObject.SetActive(true);
        }
        else
        {
            base.transform.Find("BG/Day7ItemView/double").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 领取超值礼包
    /// </summary>
    /// <param name="go"></param>
    private void OnButtonGiftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        // Gift1 and Gift4 open the gift panel with different ids. Gift2 and Gift3 choose their
        // PayOrder arguments from the same unlock checks that set their art in OnShow. The second
        // arguments 9 and 12 match the types handled in onPurchaseSuccessed.
        if (go.name.Equals("BtnGift1"))
        {
            Umeng.Analytics.Event("daily_panel_shengjiang");
            TDGiftPanelData data = new TDGiftPanelData(28, null, null, null, null);
            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
            if (giftPanel != null)
            {
                giftPanel.Show();
            }

        }
        else if (go.name.Equals("BtnGift2"))
        {
            //3属于充值礼包 RMB传3
            if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
            {
                Umeng.Analytics.Event("daily_panel_yuanbao");
                UICommunicator.instance.PayOrder(3, 5, null);
            }
            else
            {
                Umeng.Analytics.Event("daily_panel_role");
                UICommunicator.instance.PayOrder(34, 9, null);
            }

        }
        else if (go.name.Equals("BtnGift3"))
        {
            if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
            {
                Umeng.Analytics.Event("daily_panel_lingcao");
                UICommunicator.instance.PayOrder(10, 6, null);
            }
            else
            {
                Umeng.Analytics.Event("daily_panel_weapon");
                UICommunicator.instance.PayOrder(33, 12, null);
            }
        }
        else if (go.name.Equals("BtnGift4"))
        {
            Umeng.Analytics.Event("daily_panel_wulinhui");
            TDGiftPanelData data = new TDGiftPanelData(27, null, null, null, null);
            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
            if (giftPanel != null)
            {
                giftPanel.Show();
            }
        }
        else if (go.name.Equals("buy"))
        {
            UICommunicator.instance.PayOrder(29, 20, null);
            Umeng.Analytics.Event("daily_panel_wulinmeng");
        }
    }
    /// <summary>
    /// Types 12 and 9 match the second PayOrder argument of the weapon and role branches. After
    /// such a purchase, the button switches to the art it would show once everything is unlocked.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        if (type == 12)
        {
            m_BtnGift3.GetElement<UIImage>("weapon").Hide();
            m_BtnGift3.GetElement<UIImage>("cao").Show();
            m_BtnGift3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 10)));
        }
        if (type == 9)
        {
            m_BtnGift2.GetElement<UIImage>("role").Hide();
            m_BtnGift2.GetElement<UIImage>("diamond").Show();
            m_BtnGift2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", 3)));
        }

    }

    /// <summary>
    /// A failed purchase changes nothing on the panel.
    /// </summary>
    public void onPurchaseFailed()
    {
    }
    /// <summary>
    /// One day's reward cell. SetUI sets its state when the panel is built, and WasGet updates it
    /// after a claim.
    /// </summary>
    private class Item : UIButton
    {

        UIImage m_Highlighted;
        UIImage m_Icon;
        UIImage m_Flag;
        UIText m_Count;
        UIImage m_Des;
        UIText m_Day;
        UIImage m_Double;
        protected override void OnCreate()
        {
            base.OnCreate();
            this.m_Highlighted = base.GetElement<UIImage>("highlighted");
            this.m_Icon = base.GetElement<UIImage>("icon");
            this.m_Flag = base.GetElement<UIImage>("flag");
            this.m_Count = base.GetElement<UIText>("count");
            this.m_Des = base.GetElement<UIImage>("des");
            this.m_Day = base.GetElement<UIText>("dayCount/Text");
            m_Double = base.GetElement<UIImage>("double");
        }
        /// <summary>
        /// The checks run in priority order: claimed via DailyStateCheck, then today (id == day),
        /// then future days. An id below day that is not claimed matches no branch, so its
        /// highlight, flag and label keep their current state.
        /// </summary>
        public void SetUI(Dictionary<int, int> itemDic, int id, int day)
        {
            //签过 就隐藏双倍标签 没有签  经过系数调整 再显示
            if (DataCenter.Instance.PlayerData.Vip > 0)
            {
                m_Double.Show();
            }
            else
            {
                m_Double.Hide();
            }
            if (DataCenter.Instance.PlayerData.DailyStateCheck(id))
            {
                //灰色
                m_Highlighted.gameObject.SetActive(false);
                m_Flag.gameObject.SetActive(true);
                // This tests day, not id. When day is 6, the des image is just activated;
                // otherwise it gets the WasGet sprite, reset to the centre.
                if (day == 6)
                {
                    m_Des.gameObject.SetActive(true);
                }
                else
                {
                    m_Des.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", "WasGet")));
                    m_Des.image.SetNativeSize();
                    m_Des.rectTransform.anchoredPosition3D = Vector3.zero;
                }
                m_Double.Hide();
            }
            else if (id == day)
            {
                //高亮
                m_Highlighted.gameObject.SetActive(true);
                m_Flag.gameObject.SetActive(false);
                m_Des.gameObject.SetActive(true);
                m_Des.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", "Today")));
                m_Des.image.SetNativeSize();

                // The frame effect plays only when the state is not loading, and only after a 0.1
                // second delay. Each renderer's sortingOrder is raised by the panel's sorting
                // order plus one, so an order of 0 on a panel at 10 becomes 11 and the effect
                // draws above the panel.
                if (!GameStateManager.Instance.pCurrentGS.IsLoading)
                {
                    DelayTask.Wait(0.1f, () =>
                    {
                        EffectItem effectItem = MonoSingleton<EffectManager>.Instance.PlayEffect(this.transform, "biankuang_FX2");
                        Renderer[] deffrs = effectItem.gameObject.GetComponentsInChildren<Renderer>();
                        for (int i = 0; i < deffrs.Length; ++i)
                        {
                            deffrs[i].sortingOrder += GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>().pSortingOrder + 1;
                        }
                        effectItem.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                        effectItem.transform.eulerAngles = new Vector3(0, 0, 45);
                    });
                }
            }
            else if (id > day)
            {
                //灰色
                m_Flag.gameObject.SetActive(false);
                m_Highlighted.gameObject.SetActive(false);
                // Only the day right after today shows the Tomorrow label; later days hide the des
                // image.
                if (id == day + 1)
                {
                    m_Des.gameObject.SetActive(true);
                    m_Des.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", "Tomorrow")));
                    m_Des.image.SetNativeSize();
                }
                else
                {
                    m_Des.gameObject.SetActive(false);
                }
            }

            // Every pair overwrites the same icon and count, so a day with several rewards shows
            // only the last pair enumerated.
            foreach (KeyValuePair<int, int> pair in itemDic)
            {
                m_Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", pair.Key)));
                m_Count.SetText(pair.Value.ToString());
            }

            // Only ids 0 to 5 get a day label; any other id keeps its current text.
            switch (id)
            {
                case 0:
                    m_Day.SetText("一");
                    break;
                case 1:
                    m_Day.SetText("二");
                    break;
                case 2:
                    m_Day.SetText("三");
                    break;
                case 3:
                    m_Day.SetText("四");
                    break;
                case 4:
                    m_Day.SetText("五");
                    break;
                case 5:
                    m_Day.SetText("六");
                    break;
            }

            m_Des.image.SetNativeSize();

        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the second test reads: next day, or the wrap from
        /// day 6 to cell 0. Cells other than these two are left unchanged.
        /// </summary>
        public void WasGet(int id, int day)
        {
            if (id == day)
            {
                m_Highlighted.gameObject.SetActive(false);
                m_Des.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(@"Image/TDIcons/{0}", "WasGet")));
                m_Des.image.SetNativeSize();
                m_Des.rectTransform.anchoredPosition3D = Vector3.zero;
                m_Flag.gameObject.SetActive(true);
            }
            else if (id == day + 1 || day == 6 && id == 0)
            {
                m_Highlighted.gameObject.SetActive(true);
            }
        }
    }
}
