/*
 * Presents the VIP offer and its gift buttons, and turns purchase results into player rewards and
 * refreshed visuals. OnCreate binds the buttons and caches the label, icon and reward container.
 * OnShow registers the panel with PurchaseManager and calls UIRefresh. OnHide unregisters it and
 * shows the main panel's bottom bar again. UIRefresh picks the centre label and the visible images
 * from the player's Vip and VipReward values and from the weapon and role unlock checks. The
 * centre button walks the same states, while onPurchaseSuccessed applies rewards for type 15 and
 * swaps gift images for types 12 and 9.
 */
using UnityEngine;
using System.Collections.Generic;
 

public class TDVIPPanel : UIBoxBase,IPurchase
{
    private UIImage m_GiftIcon;
    private Transform m_RewardContent;
    private UIText m_BtnBottomCenterText;

    /// <summary>
    /// These two buttons are kept as fields because UIRefresh and onPurchaseSuccessed swap their
    /// child images; the other gift buttons are only bound.
    /// </summary>
    private UIButton m_GiftBtn2,m_GiftBtn3;
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BtnBottomCenter").OnBindEventClick(OnBtnBottomCenterClick);
        // All five gift buttons share OnBtnGiftClick, which tells them apart by GameObject name,
        // so these names must match the strings checked there.
        GetElement<UIButton>("BtnBottomGift1").OnBindEventClick(OnBtnGiftClick);
        m_GiftBtn2 = GetElement<UIButton>("BtnBottomGift2");
        m_GiftBtn2.OnBindEventClick(OnBtnGiftClick);
        m_GiftBtn3 = GetElement<UIButton>("BtnBottomGift3");
        m_GiftBtn3.OnBindEventClick(OnBtnGiftClick);
        GetElement<UIButton>("BtnBottomGift4").OnBindEventClick(OnBtnGiftClick);
        GetElement<UIButton>("BtnTopGift1").OnBindEventClick(OnBtnGiftClick);

        m_GiftIcon = GetElement<UIImage>("GiftContent");
        m_RewardContent = transform.Find("RewardContent");
        m_BtnBottomCenterText = GetElement<UIText>("BtnBottomCenter/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // OnHide undoes this registration, so each show is paired with one unregister.
        PurchaseManager.Instance.RegisterNotify(this);
        // Sums the counts per key across getItem and rewardItem of shop entry 29; for example
        // getItem {60002:10} and rewardItem {60002:5, 60001:100} give {60002:15, 60001:100}.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> kvp in ConfigDataT<TDShopData>.dataMap[29].getItem)
        {
            if (dic.ContainsKey(kvp.Key))
            {
                dic[kvp.Key] += kvp.Value;
            }
            else
            {
                dic.Add(kvp.Key, kvp.Value);
            }
        }
        foreach (KeyValuePair<int, int> kvp in ConfigDataT<TDShopData>.dataMap[29].rewardItem)
        {
            if (dic.ContainsKey(kvp.Key))
            {
                dic[kvp.Key] += kvp.Value;
            }
            else
            {
                dic.Add(kvp.Key, kvp.Value);
            }
        }
        UIRefresh();
    }

    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        // The bottom bar is restored only if GetUIPage returns a TDMainPanel page.
        TDMainPanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<TDMainPanel>();
        if (panel != null)
        {
            panel.SetBottomBarShow(true);
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        Hide();
    }

    private void OnBtnBottomCenterClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        PlayerData pd = DataCenter.Instance.PlayerData;
        // The centre button has three states. A player who is not VIP orders item 15. A VIP with
        // VipReward at 0 or below claims a one-time reward. A VIP who has already claimed places
        // order 29 with 20.
        if (pd.Vip <= 0)
        {
            Umeng.Analytics.Event("vip_panel_confirm");
            PurchaseManager.Instance.OrderItem(15, null, SingletonNoMono<SystemCaller>.Instance.setOrderShow());
        }
        else
        {
            if (pd.VipReward <= 0)
            {
                // The flag is set before the props are granted, so the next click or refresh takes
                // the already-claimed branch.
                pd.VipReward = 1; 
                Dictionary<int, int> propList = new Dictionary<int, int>() { { 60002, 20 }, { 60003, 20 }, { 60001, 3000 }, { 60010, 2 }, { 60000, 15 } };
                TDGetPropContextInfo info = new TDGetPropContextInfo(propList, new Dictionary<int, int>(), null, false, "Image/TDIcons/GetPanelTitle");
                TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
                if (panel != null)
                {
                    panel.Show();
                }
                foreach (KeyValuePair<int, int> kvp in propList)
                {
                    pd.AddProp(kvp.Key, kvp.Value);
                }
                // The updated player data is assigned back to DataCenter before UIRefresh reads
                // it, which switches the label to the purchase wording.
                DataCenter.Instance.PlayerData = pd;
                UIRefresh();
            }
            else
            {
                Umeng.Analytics.Event("vip_panel_wulinmeng");
                TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
                // The order is placed only when a TDMainPanel page is obtained; otherwise the
                // click yields just the sound and the analytics event.
                if (mainPanel != null)
                {
                    UICommunicator.instance.PayOrder(29, 20);
                }
            }
        }
    }

    private void OnBtnGiftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);
        // Every branch below needs a TDMainPanel page; without one, no gift action happens.
        TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (mainPanel != null)
        {
            if (go.name.Equals("BtnBottomGift1"))
            {
                Umeng.Analytics.Event("vip_panel_wulinhui");
                TDGiftPanelData data = new TDGiftPanelData(27);
                TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
            else if (go.name.Equals("BtnBottomGift2"))
            {
                // Button 2 orders 10 with 6 once all weapons are unlocked, and 33 with 12
                // otherwise, in step with the images UIRefresh shows on it.
                if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
                {
                    Umeng.Analytics.Event("vip_panel_lingcao");
                    UICommunicator.instance.PayOrder(10, 6);
                }
                else
                {
                    Umeng.Analytics.Event("vip_panel_weapon");
                    UICommunicator.instance.PayOrder(33, 12);
                }
            }
            else if (go.name.Equals("BtnBottomGift3"))
            {
                // Button 3 likewise chooses between 3 with 5 and 34 with 9, depending on whether
                // all roles are unlocked.
                if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
                {
                    Umeng.Analytics.Event("vip_panel_yuanbao");
                    UICommunicator.instance.PayOrder(3, 5);
                }
                else
                {
                    Umeng.Analytics.Event("vip_panel_role");
                    UICommunicator.instance.PayOrder(34, 9);
                }
            }
            else if (go.name.Equals("BtnBottomGift4"))
            {
                Umeng.Analytics.Event("vip_panel_shengjiang");
                TDGiftPanelData data = new TDGiftPanelData(28);
                TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
            else if (go.name.Equals("BtnTopGift1"))
            {
                Umeng.Analytics.Event("vip_panel_wulinmeng");
                TDGiftPanelData data = new TDGiftPanelData(29);
                TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
        }
    }
    private void UIRefresh()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        // Example: Vip 1 with VipReward 0 gives the reward-claim label with the reward list
        // visible; Vip 1 with VipReward 1 gives a purchase label with the gift icon shown; Vip 0
        // gives a join label with the reward list visible.
        if (pd.Vip>0)
        {
            if (pd.VipReward<=0)
            {
                m_BtnBottomCenterText.SetText("<size=40>领取\n奖励</size>");
                // Moving the icon to 5000,5000 puts it far outside the panel instead of
                // deactivating it; -229,-273 brings it back into view.
                m_GiftIcon.rectTransform.anchoredPosition3D = new Vector3(5000f, 5000f, 0f);
                m_RewardContent.gameObject.SetActive(true);
            }
            else
            {
                // Buy_Function's result changes only the label wording, with separate text for 1,
                // for 2 and for any other value.
                if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
                {
                    m_BtnBottomCenterText.SetText("立即领取\n仅需30元");
                }
                else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
                {
                    m_BtnBottomCenterText.SetText("立即选购\n仅需30元");
                }
                else
                {
                    m_BtnBottomCenterText.SetText("立即购买\n仅需30元");
                }
                m_GiftIcon.rectTransform.anchoredPosition3D = new Vector3(-229f, -273f, 0f);
                m_RewardContent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (SingletonNoMono<SystemCaller>.Instance.Buy_Function()==1)
            {
                m_BtnBottomCenterText.SetText("<size=20>加入仅需30元</size>\n立即领取");
            }
            else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
            {
                m_BtnBottomCenterText.SetText("<size=20>加入仅需30元</size>\n立即选购");
            }
            else
            {
                m_BtnBottomCenterText.SetText("<size=20>加入仅需30元</size>\n立即购买");
            }
            m_GiftIcon.rectTransform.anchoredPosition3D = new Vector3(5000f, 5000f, 0f);
            m_RewardContent.gameObject.SetActive(true);
        }
        // On every refresh, the images on gift buttons 2 and 3 follow the unlock checks, whatever
        // the VIP state.
        if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
        {
            m_GiftBtn2.GetElement<UIImage>("cao").Show();
            m_GiftBtn2.GetElement<UIImage>("weapon").Hide();
        }
        else
        {
            m_GiftBtn2.GetElement<UIImage>("cao").Hide();
            m_GiftBtn2.GetElement<UIImage>("weapon").Show();
        }
        if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
        {
            m_GiftBtn3.GetElement<UIImage>("diamond").Show();
            m_GiftBtn3.GetElement<UIImage>("role").Hide();
        }
        else
        {
            m_GiftBtn3.GetElement<UIImage>("diamond").Hide();
            m_GiftBtn3.GetElement<UIImage>("role").Show();
        }

    }

    public void onPurchaseSuccessed(int type)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        // Type 15 is the item the centre button orders for players who are not VIP. It adds the
        // configured price to TDAmount, sets Vip to 1 and RefreshTaskCount to 13, and adds 5
        // lotteries and 300 of prop 60002. It then shows that grant and refreshes the panel.
        if (type == 15)
        {
            pd.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;
            pd.Vip = 1;
            pd.RefreshTaskCount = 13;
            pd.LotteryCount += 5;
            pd.AddProp(60002, 300);
            DataCenter.Instance.PlayerData = pd;
            TDGetPropContextInfo info = new TDGetPropContextInfo(new Dictionary<int, int>() { { 60002, 300 } }, new Dictionary<int, int>(), null, false, "Image/TDIcons/GetPanelTitle");
            TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
            if (panel != null)
            {
                panel.Show();
            }
            UIRefresh();
        }
        // Types 12 and 9 are the second PayOrder arguments that gift buttons 2 and 3 use when
        // items are locked. Here they switch those buttons to their unlocked images without
        // rechecking the unlock state.
        if (type==12)
        {
            m_GiftBtn2.GetElement<UIImage>("cao").Show();
            m_GiftBtn2.GetElement<UIImage>("weapon").Hide();
        }
        if (type == 9)
        {
            m_GiftBtn3.GetElement<UIImage>("diamond").Show();
            m_GiftBtn3.GetElement<UIImage>("role").Hide();
        }
    }


    /// <summary>
    /// A failed purchase leaves the panel and the player data unchanged.
    /// </summary>
    public void onPurchaseFailed()
    {
    }
}
