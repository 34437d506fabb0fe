/*
 * Offers a revive when a run ends. OnShow registers for purchase results and pauses the game. It
 * labels the revive as free while FreeReoveryTime is below 1 and as paid otherwise, shows the run
 * distance for the current mode, and fills a gift strip from shop entry 29. Reviving, either free
 * or through a successful purchase of item 10, hides the panel and revives the running role;
 * closing instead opens the fail or endless-over panel. OnHide undoes the registration and the
 * pause, stops coroutines and returns the pooled items.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TDReBornPanel : UIBoxBase, IPurchase
{
    Transform m_Num;

    Transform m_Content;

    UIText m_BuyBtnText;

    UIText m_Distance;
    UIText m_Price;
    UIText m_BtnBuyReBornText;

    /// <summary>
    /// Pooled gift entries spawned in OnShow and handed back in OnHide.
    /// </summary>
    List<Transform> m_GiftItems = new List<Transform>();

    protected override void OnCreate()
    {
        base.OnCreate();

        GetElement<UIButton>("CloseBtn").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("ReBornBg/BtnBuyReBorn").OnBindEventClick(OnBtnBuyReBornClick);
        GetElement<UIButton>("GiftPanel/buy").OnBindEventClick(OnBtnBuyGiftClick);
        GetElement<UIButton>("BtnDiamond").OnBindEventClick(BuyDiamond);
        GetElement<UIButton>("BtnBuyCao").OnBindEventClick(BuyLingCao);

        m_Num = transform.FindChild("CountDown");
        m_Content = transform.Find("GiftPanel/Content");
        m_BuyBtnText = GetElement<UIText>("GiftPanel/buy/des");
        m_Distance = GetElement<UIText>("ReBornBg/distance");
        m_Price = GetElement<UIText>("ReBornBg/price");
        m_BtnBuyReBornText = GetElement<UIText>("ReBornBg/BtnBuyReBorn/Text");
    }

    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        TimeManager.Instance.GameResume();
        // Stops any coroutine started on this panel so none keeps running after it is hidden.
        StopAllCoroutines();

        for (int i = 0; i < m_GiftItems.Count; i++)
        {
            SpawnManager.Instance.DespawnUI(m_GiftItems[i]);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);

        // FreeReoveryTime counts the free revives already used; while it is below 1 the revive
        // costs nothing.
        if (GameData.Instance.FreeReoveryTime < 1)
        {
            m_BtnBuyReBornText.SetText("免费复活" );
            m_Price.SetText("仅需0元" );
        }
        else
        {
            // The gift buy label depends on Buy_Function as in TDPausPanel: 1 and 2 have their own
            // text, and any other value gets the third.
            if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
            {
                m_BuyBtnText.SetText("立即领取" );
            }
            else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
            {
                m_BuyBtnText.SetText("立即选购" );
            }
            else
            {
                m_BuyBtnText.SetText("立即购买" );
            }
            m_Price.SetText("仅需3元" );
            m_BtnBuyReBornText.SetText("立即购买" );
        }
        

        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            // Endless mode shows EndlessRunDistance and sets the caption; normal mode makes both
            // texts visible and shows Distance, both truncated to whole metres.
            m_Distance.SetText((((int)GameData.Instance.EndlessRunDistance)).ToString() + "米");
            GetElement<UIText>("ReBornBg/distanceText").SetText("当前已奔跑" );
        }
        else if(GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            m_Distance.Show();
            GetElement<UIText>("ReBornBg/distanceText").Show();
            m_Distance.SetText((((int)GameData.Instance.Distance)).ToString() + "米" );
        }

        TimeManager.Instance.GamePause();


        // Counts from getItem and rewardItem of shop entry 29 are summed per item id, then one
        // "Item03" is spawned for each merged id; a null spawn skips that entry.
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> PAIR in ConfigDataT<TDShopData>.dataMap[29].getItem)
        {
            if (dict.ContainsKey(PAIR.Key))
            {
                dict[PAIR.Key] += PAIR.Value;
            }
            else
            {
                dict.Add(PAIR.Key, PAIR.Value);
            }
        }
        foreach (KeyValuePair<int, int> PAIR in ConfigDataT<TDShopData>.dataMap[29].rewardItem)
        {
            if (dict.ContainsKey(PAIR.Key))
            {
                dict[PAIR.Key] += PAIR.Value;
            }
            else
            {
                dict.Add(PAIR.Key, PAIR.Value);
            }
        }
        m_GiftItems.Clear();
        foreach (KeyValuePair<int, int> PAIR in dict)
        {
            Transform item = SpawnManager.Instance.SpawnUI("Item03");
            if (item != null)
            {
                m_GiftItems.Add(item);
                item.SetParent(m_Content.transform);
                item.localScale = Vector3.one;

                UIItem ui_item = item.GetComponent<UIItem>();
                if (ui_item != null)
                {
                    ui_item.Set(PAIR.Key,PAIR.Value);
                }
            }
        }
    }
    private void BuyGift(int id)
    {
        TDGiftPanelData data = new TDGiftPanelData(id,null,null,null,null);
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if (panel != null)
        {
            panel.Show();
        }
    }

    void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Hide();

        // Hide runs first, so time resumes through OnHide before the follow-up panel for the
        // current mode opens; any other mode only closes.
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            TDFailPanel panel = GameStateManager.Instance.pCurrentGS.
            CreateAndGetUIPage<TDFailPanel>();
            if (panel != null)
            {
                panel.Show();
            }
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            TDEndlessOver panel = GameStateManager.Instance.pCurrentGS.
            CreateAndGetUIPage<TDEndlessOver>();
            if (panel != null)
            {
                panel.Show();
            }
        }
    }
    void OnBtnBuyReBornClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Free path: the counter goes up so the next showing asks for payment, then Hide resumes
        // time before the role is revived and Shield(false) is called.
        if (GameData.Instance.FreeReoveryTime < 1)
        {
            GameData.Instance.FreeReoveryTime += 1;
            Hide();
            RoleService.Instance.GetRunningRole().Reborn();
            RoleService.Instance.GetRunningRole().Shield(false);
            // PlayerData is read and assigned back unchanged.
            PlayerData data = DataCenter.Instance.PlayerData;
            DataCenter.Instance.PlayerData = data;
        }
        else
        {
            Umeng.Analytics.Event("reborn_panel_reborn");
            // Paid path: only the order is placed here; the revive happens in onPurchaseSuccessed
            // when type 10 comes back.
            PurchaseManager.Instance.OrderItem(10, null, false);
        }
    }
    void OnBtnBuyGiftClick(GameObject go)
    {
        Umeng.Analytics.Event("reborn_panel_wulinmeng");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Orders shop entry 29, the entry listed in the gift strip.
        UICommunicator.instance.PayOrder(29, 20);
    }

    void BuyDiamond(GameObject go)
    {
        Umeng.Analytics.Event("reborn_panel_yuanbao");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        UICommunicator.instance.PayOrder(3, 5);
    }
    void BuyLingCao(GameObject go)
    {
        Umeng.Analytics.Event("reborn_panel_lingcao");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        UICommunicator.instance.PayOrder(10, 6);
    }
    /// <summary>
    /// Opens gift 26 with no callbacks, the same page TDPausPanel opens from its gift button.
    /// </summary>
    void OnBtnGiftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        TDGiftPanelData data = new TDGiftPanelData(26,null,null,null,null);
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if (panel != null)
        {
            panel.Show();
        }
    }
    #region 商城接口

    public void onPurchaseSuccessed(int type)
    {
        // Only a purchase of type 10, the item ordered by the revive button, revives; the role is
        // revived as in the free path, and that item's configured price is added to TDAmount
        // before the data is assigned back.
        if (type == 10)
        {
            Hide();
            RoleService.Instance.GetRunningRole().Reborn();
            RoleService.Instance.GetRunningRole().Shield(false);
            PlayerData data = DataCenter.Instance.PlayerData;
            data.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;
            DataCenter.Instance.PlayerData = data;
        }
    }

    /// <summary>
    /// A failed purchase leaves the panel open and unchanged.
    /// </summary>
    public void onPurchaseFailed() { }

    #endregion
}
