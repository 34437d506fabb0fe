/*
 * Runs the in-game pause dialog and a small payment-choice dialog. When shown, TDPausPanel pauses
 * the game, lists either the three current-level missions or endless-run statistics, and fills a
 * gift strip from shop entry 29. Continuing starts a countdown coroutine that hides the panel when
 * it ends, and hiding resumes time and returns the pooled items. Purchase callbacks reach the
 * panel through IPurchase while it is registered between OnShow and OnHide. TDPayPanel receives a
 * shop id through SetStateData and places either a normal or an alternative order for it.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class TDPausPanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// Parent of the countdown digits; CancleNumFlash shows its children one at a time in child
    /// order.
    /// </summary>
    Transform m_Num;
    /// <summary>
    /// Root of the pause contents, swapped out for m_Num while the countdown runs.
    /// </summary>
    Transform m_Info;
    /// <summary>
    /// Template cloned by AddElement for each of the three mission rows.
    /// </summary>
    Transform m_MissionItem;
    Transform m_MissionItemParent;
    Transform m_content;
    UIText m_BuyBtnText;
    private UIText m_EndlessInfoText1;
    private UIText m_EndlessInfoText2;
    private UIText m_EndlessInfoText3;
    /// <summary>
    /// Set to 9 only by the low-energy gift flow so onPurchaseFailed can tell that purchase apart;
    /// reset to 0 after any failure.
    /// </summary>
    private int giftID = 0;

    List<Transform> m_GiftItems = new List<Transform>();

    /// <summary>
    /// index, scale and resumeTime are countdown state shared between StartNumFlash, which resets
    /// them, and the CancleNumFlash coroutine, which advances them.
    /// </summary>
    int index = 0;
    float scale = 3.2f;
    float resumeTime;
    protected override void OnCreate()
    {
        base.OnCreate();

        // ContinueBtn and BtnBuy both start the countdown; BtnGift opens gift 26 and the gift
        // strip's buy button orders shop entry 29.
        GetElement<UIButton>("InfoList/ContinueBtn").OnBindEventClick(OnBtnContinueClick);
        GetElement<UIButton>("InfoList/BackMapBtn").OnBindEventClick(OnBtnBackClick);
        GetElement<UIButton>("InfoList/BtnBuy").OnBindEventClick(OnBtnContinueClick);
        GetElement<UIButton>("InfoList/BtnGift").OnBindEventClick(OnBtnGift);
        GetElement<UIButton>("InfoList/GiftPanel/buy").OnBindEventClick(OnBtnBuyClick);

        m_Num = transform.FindChild("CountTimeNum");
        m_Info = transform.FindChild("InfoList");
        m_MissionItem = transform.FindChild("InfoList/MissionList/Mission");
        m_MissionItemParent = transform.FindChild("InfoList/MissionList");
        m_content = transform.Find("InfoList/GiftPanel/Content");
        m_BuyBtnText = GetElement<UIText>("InfoList/GiftPanel/buy/des");

        m_EndlessInfoText1 = GetElement<UIText>("InfoList/EndlessText1");
        m_EndlessInfoText2 = GetElement<UIText>("InfoList/EndlessText2");
        m_EndlessInfoText3 = GetElement<UIText>("InfoList/EndlessText3");
    }
    protected override void OnShow()
    {
        base.OnShow();

        PurchaseManager.Instance.RegisterNotify(this);
        // Buy_Function picks the buy button label: 1 and 2 each have their own text, and any other
        // value falls back to the third.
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
        // The game stays paused while the panel is visible; OnHide resumes it.
        TimeManager.Instance.GamePause();

        m_Num.gameObject.SetActive(false);
        m_Info.gameObject.SetActive(true);

        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            m_EndlessInfoText1.Hide();
            m_EndlessInfoText2.Hide();
            m_EndlessInfoText3.Hide();

            // Normal mode reads missionID[i] and missionValue[i] for i from 0 to 2 of the current
            // pass, so both arrays need at least three entries.
            for (int i = 0; i < 3; i++)
            {
                MissionItem item = AddElement<MissionItem>(m_MissionItem.gameObject, "MissionItem" + i);
                item.transform.SetParent(m_MissionItemParent);
                item.transform.localScale = Vector3.one;
                item.ShowInfo(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].missionID[i],
                                ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].missionValue[i]);
            }
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            // Endless mode has no missions, so the list is hidden and the three texts show
            // distance (truncated to int), score and kills.
            transform.Find("InfoList/MissionList").gameObject.SetActive(false);

            m_EndlessInfoText1.SetText(string.Format("奔跑距离    {0}",(int)GameData.Instance.EndlessRunDistance));
            m_EndlessInfoText2.SetText(string.Format("获得积分    {0}",GameData.Instance.CurScore));
            m_EndlessInfoText3.SetText(string.Format("击败怪物    {0}",GameData.Instance.KillMasterNum));
        }
        //gift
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
            // A null spawn or a missing UIItem skips that entry, so the strip can show fewer items
            // than the merged dictionary holds.
            Transform item = SpawnManager.Instance.SpawnUI("Item01");
            if (item != null)
            {
                m_GiftItems.Add(item);
                item.SetParent(m_content.transform);
                item.localScale = Vector3.one;

                UIItem ui_item = item.GetComponent<UIItem>();
                if (ui_item != null)
                {
                    ui_item.Set(PAIR.Key, PAIR.Value);
                }
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Pairs with RegisterNotify in OnShow, so purchase results stop reaching the panel once it
        // is hidden.
        PurchaseManager.Instance.UnRegisterNotify(this);
        // Every way out of the pause, including the end of the countdown, goes through Hide, so
        // resuming here covers them all.
        TimeManager.Instance.GameResume();

        // The pooled items are handed back but m_GiftItems is left filled until the next OnShow
        // clears it.
        for (int i = 0; i < m_GiftItems.Count; i++)
        {
            SpawnManager.Instance.DespawnUI(m_GiftItems[i]);
        }
    }
    /// <summary>
    /// Opens the gift page for the given id with every callback null, so nothing follows when that
    /// page closes.
    /// </summary>
    private void BuyGift(int id)
    {
        TDGiftPanelData data = new TDGiftPanelData(id, null, null, null, null);
        TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if (panel != null)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// The panel is not hidden here; the countdown coroutine hides it after the last digit, which
    /// in turn resumes the game.
    /// </summary>
    void OnBtnContinueClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        StartNumFlash();
    }
    void OnBtnRestartClick(GameObject go)
    {
        Umeng.Analytics.Event("pause_panel_continue");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // With enough energy the panel hides, which resumes time, and the energy manager takes
        // over; otherwise a confirm tip offers gift 9.
        if (EnergyManager.Instance.EneryEnough())
        {
            Hide();
            EnergyManager.Instance.EneryPauseAction();
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足!",
            () =>
            {
                // Marks the gift flow so that a failed purchase reported to onPurchaseFailed
                // leaves for the main state.
                giftID = 9;
                TDGiftPanelData data = new TDGiftPanelData(9,
                null,
                () =>
                {
                    TimeManager.Instance.GameResume();
                    if (DataCenter.Instance.PassData.curGamePass < DataCenter.Instance.PassData.curUnlockPass)
                    {
                        DataCenter.Instance.PassData.curGamePass += 1;
                    }
                    DataCenter.Instance.PassData.LastLevelGamePass = DataCenter.Instance.PassData.curGamePass;
                    EnergyManager.Instance.EneryPassInfoAction();
                },
                null,
                 () =>
                 {
                     TimeManager.Instance.GameResume();
                     GSMain.JumpToUI(typeof(TDMainPanel));
                     GameStateManager.Instance.ChangeGS<GSMain>();
                 }
                );
                TDGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                if (panel != null)
                {
                    panel.Show();
                }
            }
            );

        }

    }
    void OnBtnBackClick(GameObject go)
    {
        Umeng.Analytics.Event("pause_panel_back");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Hide also resumes time through OnHide, so time is running again before the main state is
        // entered.
        Hide();
        TimeManager.Instance.GameResume();
        //返回战线
        GSMain.JumpToUI(typeof(TDMainPanel));
        GameStateManager.Instance.ChangeGS<GSMain>();
    }
    void OnBtnBuyClick(GameObject go)
    {
        Umeng.Analytics.Event("pause_panel_wulinmeng");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Orders shop entry 29, the same entry whose items OnShow lists in the gift strip.
        UICommunicator.instance.PayOrder(29, 20);
    }

    void OnBtnGift(GameObject go)
    {
        Umeng.Analytics.Event("pause_panel_jianghuxiaoxia");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        BuyGift(26);
    }

    /// <summary>
    /// The coroutine reads index, scale and resumeTime, so they are reset before it starts; the
    /// info list is then swapped for the digits.
    /// </summary>
    public override void StartNumFlash()
    {
        base.StartNumFlash();
        index = 0;
        scale = 3.2f;
        resumeTime = Time.realtimeSinceStartup;
        StartCoroutine(CancleNumFlash());
        m_Num.gameObject.SetActive(true);
        m_Info.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each step waits until more than 0.1 s of real time has passed, using realtimeSinceStartup so
    /// the count advances whatever Time.timeScale is. A digit starts at scale 3.2 and shrinks by
    /// 0.025 per step. Once it drops below 3, after eight or nine steps depending on float
    /// rounding, the digit is hidden, a tick plays and the next child starts. After the last child,
    /// or at once if m_Num has no children, the panel hides itself.
    /// </summary>
    IEnumerator  CancleNumFlash()
    {
        while (index < m_Num.childCount)
        {
            if (Time.realtimeSinceStartup > resumeTime + 0.1)
            {
                resumeTime = Time.realtimeSinceStartup;
                m_Num.GetChild(index).gameObject.SetActive(true);
                m_Num.GetChild(index).localScale = new Vector3(scale, scale, scale);
                scale -= 0.025f;

                if (scale < 3)
                {
                    AudioManager.Instance.PlayAudio("daoshu", UIManager.Instance.GetCanvasTrans());
                    m_Num.GetChild(index).gameObject.SetActive(false);
                    scale = 3.2f;
                    index++;
                }
            }
           // Waits one frame between checks.
           yield return  0;
        }
        Hide();
        yield break;
    }
    /// <summary>
    /// Pauses the game again on every frame the panel is active, so time stays stopped even if
    /// something else resumes it while the dialog is open.
    /// </summary>
    void Update()
    {
        TimeManager.Instance.GamePause();
    }

    #region 商城接口
    public void onPurchaseSuccessed(int type) { }

    /// <summary>
    /// Only the gift-9 flow from the low-energy tip leaves the level on failure; giftID is cleared
    /// in every case so a later failure does not repeat it.
    /// </summary>
    public void onPurchaseFailed()
    {
        if (giftID == 9)
        {
            TimeManager.Instance.GameResume();
            GSMain.JumpToUI(typeof(TDMainPanel));
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        giftID = 0;
    }

    #endregion

    /// <summary>
    /// One mission row: shows the mission text and, when the mission is done, a completion mark
    /// with the icon tween replayed.
    /// </summary>
    class MissionItem : UIButton
    {
        UIImage m_Icon;
        UIText m_Text;

        UIImage m_Complete;

        UITweenerBase m_Tweener;

        protected override void OnCreate()
        {
            base.OnCreate();

            m_Icon = GetElement<UIImage>("Icon");

            m_Text = GetElement<UIText>("Text");

            m_Complete = GetElement<UIImage>("Complete");

            m_Tweener = m_Icon.GetComponent<UITweenerBase>();
        }

        public void  ShowInfo(int id, int value)
        {
            gameObject.SetActive(true);

            // missionContent is a format string that receives the mission's target value as {0}.
            m_Text.SetText(string.Format(ConfigDataT<TDPassMissionType>.dataMap[id].missionContent, value));

            if (GameData.Instance.PassMissionCompleted(id,value))
            {
                m_Tweener.enabled = true;
                // Resetting before PlayForward restarts the tween from its start each time the row
                // is shown.
                m_Tweener.ResetToBeginning();
                m_Tweener.PlayForward();
                m_Complete.gameObject.SetActive(true);
            }
            else
            {
                m_Tweener.enabled = false;
                m_Complete.gameObject.SetActive(false);
            }
            
        }
    }
}

public class TDPayPanel : UIBoxBase
{
    /// <summary>
    /// Shop id set through SetStateData and used by both order buttons.
    /// </summary>
    int ShopID;
    UIText DiscountText;
    /// <summary>
    /// Optional callback, run once when the close button is pressed.
    /// </summary>
    public Action CancelAction;
    protected override void OnCreate()
    {
        base.OnCreate();
        DiscountText = GetElement<UIText>("BtnOther/Discount");
        GetElement<UIButton>("BtnClose").OnBindEventClick(Close);
        GetElement<UIButton>("BtnNormal").OnBindEventClick(NormalOrder);
        GetElement<UIButton>("BtnOther").OnBindEventClick(OtherOrder);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        // data must be a boxed int; any other type makes the cast throw.
        ShopID = (int)data;
        DiscountText.SetText(string.Format("{0}折", SingletonNoMono<SystemCaller>.Instance.setDiscount()));
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    private void Close(GameObject go)
    {
        if (CancelAction != null)
        {
            CancelAction();
            // Cleared after running, so a later close does not call it again unless it is set
            // anew.
            CancelAction = null;
        }
        Hide();
    }

    private void NormalOrder(GameObject go)
    {
        // Both order paths look up the order code for ShopID, pass the id along and close without
        // waiting for the result; CancelAction is not run on these paths.
        PurchaseManager.Instance.OrderItem(PurchaseManager.Instance.GetOrderCode(ShopID), ShopID);
        Hide();
    }

    private void OtherOrder(GameObject go)
    {
        PurchaseManager.Instance.OtherOrderItem(PurchaseManager.Instance.GetOrderCode(ShopID), ShopID);
        Hide();
    }
}
