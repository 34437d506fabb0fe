/*
 * Drives the level-complete screen. When shown, it reads the cleared level from the pass data and
 * counts the stars earned. It then builds three mission rows and one row per reward, grants the
 * rewards and moves the unlock frontier on. Presentation then runs as two callback chains.
 * ShowGetPropPanel plays the tweens queued in m_StarsList one after another. When that queue is
 * empty it shows the bottom buttons and starts ShowReward, which shows one star tier at a time
 * from m_StarQueue in a prop panel and ends with a gift popup or a guide prompt. StartNum and
 * giftID are panel state, reset in OnHide and onPurchaseFailed.
 */
using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;

/// <summary>
/// 关卡结算页面
/// </summary>
public class TDVictoryPanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// Reward row cloned from the RewardContent/Item template by OnShow, one per entry of the
    /// summed reward dictionary.
    /// </summary>
    class RewardItem : UIButton
    {
        private UIImage m_Icon;
        private UIText m_Value;

        protected override void OnCreate()
        {
            base.OnCreate();
            m_Icon = GetElement<UIImage>("Icon");
            m_Value = GetElement<UIText>("Value");
        } 

        /// <summary>
        /// Activates the row, writes the amount text and loads the icon from the TDIcons path
        /// template filled with the item id.
        /// </summary>
        public void ShowInfo(int id, string value)
        {
            gameObject.SetActive(true);
            m_Value.SetText(value);
            m_Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TDIcons/{0}".Fill(id)));
        }
    }

    /// <summary>
    /// Mission row cloned from the mission template; OnShow makes three per level, one per index of
    /// the level's missionID and missionValue arrays.
    /// </summary>
    class MissionItem : UIButton
    {
        private UIImage m_Star;
        private UIText m_Text;
        private UIImage m_Complete;

        private UITweenerBase m_Tweener;

        protected override void OnCreate()
        {
            base.OnCreate();
            m_Star = GetElement<UIImage>("Star");
            m_Text = GetElement<UIText>("Text");
            m_Complete = GetElement<UIImage>("Complete");
            // The tween sits on the star image and is replayed only for completed missions.
            m_Tweener = m_Star.GetComponent<UITweenerBase>();
        }

        /// <summary>
        /// Fills the config mission text with the target value, then asks GameData whether the
        /// mission was met. On success the star tween is restarted from its beginning and the
        /// completion mark shown; otherwise the tween is disabled and the mark hidden, so the star
        /// stays still.
        /// </summary>
        public void ShowInfo(int id, int value)
        {
            gameObject.SetActive(true);
            m_Text.SetText(ConfigDataT<TDPassMissionType>.dataMap[id].missionContent.Fill(value));
            if (GameData.Instance.PassMissionCompleted(id, value))
            {
                m_Tweener.enabled=true;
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

    /// <summary>
    /// Compared against 1, 2 and 3 in OnShow; each threshold reached adds one reward tier, one star
    /// tween and one reward panel.
    /// </summary>
    private int StarCount;
    /// <summary>
    /// Tweens to play, in order: the title icon, one full star per star earned, then the background
    /// image. PlayStarsAnim takes the first and ShowGetPropPanel the rest.
    /// </summary>
    private Queue<UITweenerBase> m_StarsList = new Queue<UITweenerBase>();
   
    /// <summary>
    /// ShowReward picks the even-level or odd-level popup from this value.
    /// </summary>
    private int curGamePass;
    /// <summary>
    /// Pass data fetched in OnShow; the unlock step edits it and assigns it back to DataCenter.
    /// </summary>
    private PassDataHandle m_PassData;

    /// <summary>
    /// The item transforms are templates cloned by AddElement, and the parent transforms receive
    /// the clones.
    /// </summary>
    private Transform m_MissionItem;    // 任务项目
    private Transform m_MissionItemParent;  // 任务项目
    private Transform m_RewardItem; // 奖励项目
    private Transform m_RewardItemParent;   // 奖励项目

    /// <summary>
    /// Background sprite for a three-star result; m_Imperfect is used for one or two stars, and
    /// with zero stars the sprite is left as it was.
    /// </summary>
    [SerializeField] private Sprite m_Perfect;  // 完美三星结算图片
    [SerializeField] private Sprite m_Imperfect; // 普通三星结算图片
    /// <summary>
    /// Set to 9 by the out-of-energy prompt; onPurchaseFailed checks it and then clears it to 0.
    /// </summary>
    private int giftID;
    //TDGuide
    private Transform Guide;

    /// <summary>
    /// Binds the bottom and gift buttons once and caches the row templates and parents that OnShow
    /// clones.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BottomBar/NextPass").OnBindEventClick(OnBtnNextPassClick);
        GetElement<UIButton>("BottomBar/MainMenu").OnBindEventClick(OnBtnMainMenuClick);
        m_MissionItem = transform.FindChild("MissionList/Mission");
        m_MissionItemParent = transform.FindChild("MissionList");
        m_RewardItemParent = transform.Find("RewardContent");
        m_RewardItem = transform.Find("RewardContent/Item");

        //礼包的相关按钮
        GetElement<UIButton>("BtnGift01").OnBindEventClick(BuyGift);
        // Both gift buttons share one handler, which tells them apart by GameObject name.
        GetElement<UIButton>("BtnGift02").OnBindEventClick(BuyGift);


        //guide
        Guide = transform.Find("Guide");

    }
    /// <summary>
    /// Order matters here: buttons stay hidden until the tween chain ends, and the stars and
    /// rewards are worked out before the unlock step below moves m_PassData.curGamePass on. The field
    /// curGamePass keeps the cleared level for ShowReward.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        // Paired with UnRegisterNotify in OnHide.
        PurchaseManager.Instance.RegisterNotify(this);
        Umeng.GA.FinishLevel("level-" + DataCenter.Instance.PassData.curGamePass);
        Guide.gameObject.SetActive(false);
        // One-time first-run step: with curUnlockPass at 0 and the guide at step 0, the role is
        // set, the guide step advanced and both saved, so this check fails on every later victory.
        if ((DataCenter.Instance.PassData.curUnlockPass==0) && (DataCenter.Instance.PlayerData.TDGuideStep ==0))
        {
            DataCenter.Instance.RoleDataHandle.curRoleID = 1101;
            DataCenter.Instance.PlayerData.TDGuideStep++;
            DataCenter.Instance.RoleDataHandle.SaveConfigData();
            DataCenter.Instance.PlayerData.SaveConfigData();
        }
        GetElement<UIButton>("BottomBar/NextPass").Hide();
        GetElement<UIButton>("BottomBar/MainMenu").Hide();
        m_PassData = DataCenter.Instance.PassData;
        // Only the title tween is queued at this point, so the loop resets just that one; the
        // full-star objects are hidden by OnHide instead.
        m_StarsList.Clear();
        m_StarsList.Enqueue(transform.Find("Title/icon").GetComponent<UITweenerBase>());
        foreach (var item in m_StarsList)
        {
            item.RemoveAllOnFinished();
            item.gameObject.SetActive(false);
        }
        curGamePass = m_PassData.curGamePass;       
        // Stars come from checking the level's mission ids against their target values.
        StarCount = GameData.Instance.CountStar(ConfigDataT<PassData>.dataMap[curGamePass].missionID, ConfigDataT<PassData>.dataMap[curGamePass].missionValue);
        // Starts only the title tween; its finish callback runs ShowGetPropPanel, which then finds
        // the star and background tweens queued further down.
        PlayStarsAnim();
        // For each mission met, the task state entry is flipped from 0 to 1; the inner key is i +
        // 1, so mission 0 uses key 1. An entry that is already non-zero is left alone.
        for (int i = 0; i < 3; i++)
        {
            MissionItem item = AddElement<MissionItem>(m_MissionItem.gameObject, "MissionItem"+i.ToString());
            item.transform.SetParent(m_MissionItemParent);
            item.transform.localScale = Vector3.one;           
            item.ShowInfo(ConfigDataT<PassData>.dataMap[curGamePass].missionID[i], ConfigDataT<PassData>.dataMap[curGamePass].missionValue[i]);
            if (GameData.Instance.PassMissionCompleted(ConfigDataT<PassData>.dataMap[curGamePass].missionID[i], ConfigDataT<PassData>.dataMap[curGamePass].missionValue[i])
                   && DataCenter.Instance.PlayerData.TDPassTaskState[curGamePass][i][i + 1] == 0)
            {
                DataCenter.Instance.PlayerData.TDPassTaskState[curGamePass][i][i + 1] = 1;
            }
        }
        // VIP players get each reward amount times 1.2, truncated to int: 15 becomes 18, and 7
        // becomes 8 (8.4 truncated).
        bool isVip = DataCenter.Instance.PlayerData.Vip > 0;
        // RewardDic sums every tier up to the star count, adding amounts when tiers share an item
        // id. Example: two stars with one-star {A: 10} and two-star {A: 5, B: 1} give {A: 15, B:
        // 1}, or {A: 18, B: 1} for VIP (12 + 6, and 1.2 truncated).
        Dictionary<int, int> RewardDic = new Dictionary<int, int>();
        // m_StarQueue receives the config tier dictionaries as they are, without the VIP scaling,
        // one per star earned, for ShowReward to show tier by tier.
        m_StarQueue.Clear();
        // Each tier block also queues its full-star tween behind the title, so the star animations
        // play in order 1, 2, 3.
        if (StarCount >= 1)
        {
            foreach (var item in ConfigDataT<PassData>.dataMap[curGamePass].oneStarReward)
            {
                if (RewardDic.ContainsKey(item.Key))
                {
                    RewardDic[item.Key] = RewardDic[item.Key] + (isVip ? (int)(item.Value * 1.2f) : item.Value);
                }
                else
                {
                    RewardDic.Add(item.Key, (isVip ? (int)(item.Value * 1.2f) : item.Value));
                }
            }
            m_StarQueue.Enqueue(ConfigDataT<PassData>.dataMap[curGamePass].oneStarReward);
            m_StarsList.Enqueue(transform.Find("Stars/FullStar1").GetComponent<UITweenerBase>());
            GetElement<UIImage>("BG/Image/Image").SetSprit(m_Imperfect);
        }
        if (StarCount >= 2)
        {
            foreach (var item in ConfigDataT<PassData>.dataMap[curGamePass].twoStarReward)
            {
                if (RewardDic.ContainsKey(item.Key))
                {
                    RewardDic[item.Key] = RewardDic[item.Key] + (isVip ? (int)(item.Value * 1.2f) : item.Value);
                }
                else
                {
                    RewardDic.Add(item.Key, (isVip ? (int)(item.Value * 1.2f) : item.Value));
                }
            }
            m_StarQueue.Enqueue(ConfigDataT<PassData>.dataMap[curGamePass].twoStarReward);
            m_StarsList.Enqueue(transform.Find("Stars/FullStar2").GetComponent<UITweenerBase>());
            GetElement<UIImage>("BG/Image/Image").SetSprit(m_Imperfect);
        }      
        if (StarCount >= 3)
        {
            foreach (var item in ConfigDataT<PassData>.dataMap[curGamePass].threeStarReward)
            {
                if (RewardDic.ContainsKey(item.Key))
                {
                    RewardDic[item.Key] = RewardDic[item.Key] + (isVip ? (int)(item.Value * 1.2f) : item.Value);
                }
                else
                {
                    RewardDic.Add(item.Key, (isVip ? (int)(item.Value * 1.2f) : item.Value));
                }
            }
            m_StarQueue.Enqueue(ConfigDataT<PassData>.dataMap[curGamePass].threeStarReward);
            m_StarsList.Enqueue(transform.Find("Stars/FullStar3").GetComponent<UITweenerBase>());
            // Three stars switch the background to the perfect sprite, overriding the imperfect
            // one set by the lower tiers.
            GetElement<UIImage>("BG/Image/Image").SetSprit(m_Perfect);
        }     
        // The background tween always goes last, so with zero stars the chain is just title then
        // background before the buttons appear.
        m_StarsList.Enqueue(transform.Find("BG/Image/Image").GetComponent<UITweenerBase>());       
        if (RewardDic.Count > 0)
        {
            foreach (var item in RewardDic)
            {
                RewardItem reward = AddElement<RewardItem>(m_RewardItem.gameObject, "RewardItem" + item.Key);
                reward.transform.SetParent(m_RewardItemParent);
                reward.transform.localScale = Vector3.one;
                reward.ShowInfo(item.Key, item.Value.ToString());
                // Granted amounts match the displayed ones, VIP bonus included, and are added
                // during OnShow, before any animation finishes.
                DataCenter.Instance.PlayerData.AddProp(item.Key, item.Value);
            }
        }  
        // Advances the frontier only when the cleared level is the highest unlocked and below the
        // maximum. Clearing level 5 with unlock 5 gives unlock 6, game 6 and PassInfo[6] = 0;
        // replaying level 3 changes nothing.
        if (m_PassData.curUnlockPass == m_PassData.curGamePass && m_PassData.curGamePass < m_PassData.MaxPassCount)
        {
            m_PassData.curUnlockPass++;
            m_PassData.curGamePass++;
            m_PassData.PassInfo[m_PassData.curUnlockPass] = 0;
            DataCenter.Instance.PassData = m_PassData;
        }
        // Stops the running role's animator; OnHide also sets its speed to 0.
        RoleService.Instance.GetRunningRole().RoleAnimator.Stop();
    }
    /// <summary>
    /// 买礼包
    /// </summary>
    private void BuyGift(int id)
	{
        // Opens the gift panel for the given shop id on the current game state, skipping the show
        // when no page is returned.
        TDGiftPanelData giftData = new TDGiftPanelData(id);
        var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
        if (null != page)
        {
            page.Show();
        }
    }
    /// <summary>
    /// 显示 通关获取道具的 面板
    /// </summary>
    private void ShowGetPropPanel(UITweenerBase tween)
    {
        // Finish callback for each tween. It clears stale callbacks from the next tween, restarts
        // it, activates it and hooks itself back on, so each tween's end starts the next.
        if (m_StarsList.Count > 0)
        {
            UITweenerBase item = m_StarsList.Dequeue();
            if (item != null)
            {
                item.RemoveAllOnFinished();
                item.ResetToBeginning();
                item.PlayForward();
                item.gameObject.SetActive(true);
                item.AddOnFinished(ShowGetPropPanel);
            }
        }
        else
        {
            // This runs once the queue is drained. The NextPass checks read the pass data as
            // already advanced by OnShow.
            GetElement<UIButton>("BottomBar/MainMenu").Show();
            if (DataCenter.Instance.PassData.PassInfo[1] > 0)
            {
                GetElement<UIButton>("BottomBar/NextPass").Show();

                if(DataCenter.Instance.PassData.curGamePass>=21 && DataCenter.Instance.PassData.PassInfo[21] > 0)
                {
                    GetElement<UIButton>("BottomBar/NextPass").Hide();
                }
            }
            // Reward panels start only after every queued tween has finished.
            ShowReward();
        }
    }
    /// <summary>
    /// 购买礼包
    /// </summary>
    private void BuyGift(GameObject go)
    {
        // Picks the gift id from the pressed button's name; any other name gets only the click
        // sound.
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        if(go.name.Equals("BtnGift01"))
        {
            Umeng.Analytics.Event("victory_panel_wulinmeng");
            BuyGift(29);
        }else if(go.name.Equals("BtnGift02"))
        {
            BuyGift(26);
        }

    }

    /// <summary>
    /// 播放星星动画
    /// </summary>
    private void PlayStarsAnim()
    {
        // Expects a non-empty queue; OnShow enqueues the title tween just before calling this.
        UITweenerBase item = m_StarsList.Dequeue();
        item.gameObject.SetActive(true);
        item.ResetToBeginning();
        item.PlayForward();
        item.AddOnFinished(ShowGetPropPanel);
    }

    /// <summary>
    /// 按了下一关按钮
    /// </summary>
    private void OnBtnNextPassClick(GameObject go)
    {
        Umeng.Analytics.Event("victory_panel_next");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());

        // The panel hides before the energy check, so the out-of-energy prompt appears without it.
        Hide();
        //玩家体力数值
		if (DataCenter.Instance.PlayerData.MinusProp((int)EnumDataDef.TDPropDataName.ownenergy, SingletonNoMono<TDGameGlobalData>.Instance.energyPassConsume))
		{
            // After a frontier clear, OnShow already moved curGamePass to the new level, so there
            // is no step here; on a replay, e.g. level 3 with unlock 6, it moves to 4.
            if (DataCenter.Instance.PassData.curGamePass < DataCenter.Instance.PassData.curUnlockPass)
            {
                DataCenter.Instance.PassData.curGamePass++;
            }
            DataCenter.Instance.PassData.LastLevelGamePass = DataCenter.Instance.PassData.curGamePass;
            GameStateManager.Instance.ChangeGS<GSGame>();
        }
        else
		{
            // Confirming the tip opens gift 9 and records giftID for onPurchaseFailed. The gift's
            // confirm action resumes time, advances the level by the same rule and hands off to
            // EnergyManager; its cancel action resumes time and returns to the main panel.
            UIManager.Instance.ShowTip(_action: delegate
            {
                giftID = 9;
                TDGiftPanelData giftData = new TDGiftPanelData(9, _getPropConfrimAction: delegate
                {
                    TimeManager.Instance.GameResume();
                    if (DataCenter.Instance.PassData.curGamePass < DataCenter.Instance.PassData.curUnlockPass)
                    {
                        DataCenter.Instance.PassData.curGamePass++;
                    }
                    DataCenter.Instance.PassData.LastLevelGamePass = DataCenter.Instance.PassData.curGamePass;
                    EnergyManager.Instance.EneryPassInfoAction();
                }, _cancelAction: delegate
                {
                    TimeManager.Instance.GameResume();
                    GSMain.JumpToUI(typeof(TDMainPanel));
                    GameStateManager.Instance.ChangeGS<GSMain>();
                });
                var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                if (null != page)
                {
                    page.Show();
                }
            },
            tipType: EnumDataDef.TipType.Confirm, TipString: "体力不足!");
        }
    }
    /// <summary>
    /// 按了返回按钮
    /// </summary>
    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Hide();
        GSMain.JumpToUI(typeof(TDMainPanel));
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    /// <summary>
    /// 按了回大厅按钮
    /// </summary>
    private void OnBtnMainMenuClick(GameObject go)
    {
        Umeng.Analytics.Event("victory_panel_back");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Releases the guide highlight that ShowReward may have put on this button, then hides the
        // guide overlay.
        TDGuideManager.Instance.PopDownButton(go);
        Guide.gameObject.SetActive(false);
        Hide();
        GSMain.JumpToUI(typeof(TDMainPanel));
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    /// <summary>
    /// 回大厅二次确认
    /// </summary>
    private void OnGameInsideQuitConfirm(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        EnergyManager.Instance.EnergyPackageShow();
    }


    protected override void OnHide()
    {
        base.OnHide();
        // Resets the victory and win-stop flags and freezes the running role by zeroing its
        // animator speed, if a role is running.
        DataCenter.Instance.PlayerData.isVictory_flag = false;
        PurchaseManager.Instance.UnRegisterNotify(this);
        StopCoroutine("PlayStarsAni");
        if (null != RoleService.Instance.GetRunningRole())
        {
            RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed = 0;
        }
        GameData.Instance.WinStop = false;
        // Full stars are hidden here rather than in OnShow, so the next showing starts with none
        // visible.
        transform.Find("Stars/FullStar1").gameObject.SetActive(false);
        transform.Find("Stars/FullStar2").gameObject.SetActive(false);
        transform.Find("Stars/FullStar3").gameObject.SetActive(false);
        
        // Restarts tier labelling at 1 for the next showing.
        StartNum = 1;
    }
    /// <summary>
    /// 分段显示面板
    /// </summary>
    private Queue<System.Collections.Generic.Dictionary<int, int>> m_StarQueue = new Queue<Dictionary<int, int>>();
    /// <summary>
    /// 通关显示星级
    /// </summary>
    private int StartNum = 1;
    /// <summary>
    /// Each call takes one tier from m_StarQueue and shows it in a prop panel whose title image
    /// follows StartNum (1, 2, 3). The callback handed to that panel calls ShowReward again, which
    /// takes the next tier. Once the queue is empty, the end-of-level popup logic runs instead.
    /// Example: two stars give panels titled start_1 then start_2, then the popup step.
    /// </summary>
    private void ShowReward()
    {
        if (m_StarQueue.Count > 0)
        {
            Dictionary<int, int> tierReward = m_StarQueue.Dequeue();
            if (StartNum == 1)
            {
                TDGetPropContextInfo info = new TDGetPropContextInfo(tierReward, new Dictionary<int, int>(), () =>{ ShowReward(); }, false, "Image/TDIcons/start_1");
                var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
                if (null != page)
                {
                    page.Show();
                }
            }
            else if (StartNum == 2)
            {
                TDGetPropContextInfo info = new TDGetPropContextInfo(tierReward, new Dictionary<int, int>(), () => { ShowReward(); },false, "Image/TDIcons/start_2");
                var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
                if (null != page)
                {
                    page.Show();
                }
            }
            else if (StartNum == 3)
            {
                TDGetPropContextInfo info = new TDGetPropContextInfo(tierReward, new Dictionary<int, int>(), () => { ShowReward(); },false, "Image/TDIcons/start_3");
                var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
                if (null != page)
                {
                    page.Show();
                }
            }
            StartNum++;
        }
        else
        {
            TDGamePanel Page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGamePanel>();
            //在偶数关打开礼包
            if ((curGamePass + 2) % 2 == 0)
            {
                if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() != 1)
                {
                    if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassEvenPopUpGift()))
                    {
                        TDGiftPanelData giftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassEvenPopUpGift());
                        var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                        if (null != page)
                        {
                            page.Show();
                        }
                    }
                    else
                    {
                        Logger.Error("ID is wrong");
                    }
                }
            }
            else if ((curGamePass + 2) % 2 == 1)
            {
                // On level 3, while EquipmentGuide is 0, the guide overlay and a highlight on
                // MainMenu replace the gift.
                if (curGamePass == 3 && DataCenter.Instance.PlayerData.EquipmentGuide == 0)
                {
                    Guide.gameObject.SetActive(true);
                    TDGuideManager.Instance.PopUpButton(GetElement< UIButton >("BottomBar/MainMenu"));
                }
                else
                {
                    if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() ==2)
                    {
                        if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.PassOddPopUpGift()))
                        {
                            TDGiftPanelData giftData = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.PassOddPopUpGift());
                            var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                            if (null != page)
                            {
                                page.Show();
                            }
                        }
                        else
                        {
                            Logger.Error("ID is wrong");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Success needs no handling here; only failure reroutes.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        
    }

    public void onPurchaseFailed()
    {
        // Failure of the gift opened from the out-of-energy prompt resumes time and returns to
        // level selection; any other gift id only resets giftID.
        if(giftID == 9)
        {
            TimeManager.Instance.GameResume();
            GSMain.JumpToUI(typeof(TDPassSelectPanel));

            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        giftID = 0;

    }
}
