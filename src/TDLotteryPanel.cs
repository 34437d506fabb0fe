/*
 * Runs a spinning prize wheel over a grid of item slots, fed by the TDLotteryData config. OnShow
 * fills the slots and their weights through InitItem, then places the highlight. The start button
 * runs PlayAnimation, which picks a slot by weight with GetTargetIndex and walks the highlight
 * along m_SpinPath until it stops on that slot. It then spends one draw and grants the prize. Gift
 * buttons start purchases, and the IPurchase callbacks reshape those buttons. Update rewrites the
 * start button caption every frame from DesShowTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Linq;

/// <summary>
/// Registers itself with PurchaseManager while shown and unregisters in OnHide, so purchase
/// callbacks only arrive while the panel is visible.
/// </summary>
public class TDLotteryPanel : UIBoxBase, IPurchase
{
    Transform m_Content;
    Transform m_Highlight;
    List<Item> m_ItemList;
    /// <summary>
    /// Holds one weight per filled slot, in the same order as m_ItemList, so an index returned by
    /// GetTargetIndex is also a slot index.
    /// </summary>
    List<int> m_Probability;
    /// <summary>
    /// Set while a spin runs; OnBtnStartClick checks it so two spins never overlap.
    /// </summary>
    bool m_Play = false;
    UIButton m_GiftBtn2;
    UIButton m_GiftBtn3;
    UIText m_Des;
    UIButton m_BtnVip;

    public TDLotteryPanel()
    { 
        // Holds slot indices in the order the highlight visits them. Slots 3, 4 and 5 appear
        // twice, and every slot from 0 to 8 appears at least once.
        this.m_SpinPath = new List<int> { 0, 1, 2, 5, 4, 3, 6, 7, 8, 5, 4, 3 };
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        m_ItemList = new List<Item>();
        m_Content = transform.Find("Content");
        GetElement<UIButton>("BottomBar/BtnStart").OnBindEventClick(OnBtnStartClick);
        m_Highlight = transform.Find("HightLight");
        for (int i = 0; i < m_Content.childCount; i++)
        {
            // Each child of Content becomes a prize slot, in sibling order, and m_ItemList[i] is
            // the i-th child.
            m_ItemList.Add(m_Content.GetChild(i).gameObject.AddComponent<Item>());
        }
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BottomBar/BtnGift1").OnBindEventClick(this.OnButtonGiftClick);
        m_GiftBtn2 = GetElement<UIButton>("BottomBar/BtnGift2");
        m_GiftBtn2.OnBindEventClick(this.OnButtonGiftClick);
        m_GiftBtn3 = GetElement<UIButton>("BottomBar/BtnGift3");
        m_GiftBtn3.OnBindEventClick(this.OnButtonGiftClick);
        GetElement<UIButton>("BottomBar/BtnGift4").OnBindEventClick(this.OnButtonGiftClick);
        m_Des = GetElement<UIText>("BottomBar/BtnStart/Text");
        m_BtnVip = this.GetElement<UIButton>("BtnVip");
        m_BtnVip.OnBindEventClick(this.BuyVip);
    }

    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);

        // InitItem must run before InitHightLight, which reads m_ItemList[0].
        InitItem();
        StartCoroutine(InitHightLight());
        // Reset here because OnHide may have stopped a spin partway through.
        m_Play = false;

		if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
		{
			m_GiftBtn3.GetElement<UIImage>("cao").Show();
			m_GiftBtn3.GetElement<UIImage>("weapon").Hide();
			m_GiftBtn3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 10)));
		}
		else
		{
			m_GiftBtn3.GetElement<UIImage>("cao").Hide();
			m_GiftBtn3.GetElement<UIImage>("weapon").Show();
			m_GiftBtn3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 33)));
		}

		if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
		{
			m_GiftBtn2.GetElement<UIImage>("diamond").Show();
			m_GiftBtn2.GetElement<UIImage>("role").Hide();
			m_GiftBtn2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 3)));
		}
		else
		{
			m_GiftBtn2.GetElement<UIImage>("diamond").Hide();
			m_GiftBtn2.GetElement<UIImage>("role").Show();
			m_GiftBtn2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 34)));
		}

        if (DataCenter.Instance.PlayerData.Vip > 0)
        {
            this.m_BtnVip.Hide();
        }
        else
        {
            this.m_BtnVip.Show();
        }
    }
    List<int> m_SpinPath;
    /// <summary>
    /// Keeps its value between spins, so the next spin continues from where the highlight last
    /// stopped.
    /// </summary>
    int m_PathStep;
    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        var main_panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (main_panel != null)
        {
            main_panel.SetBottomBarShow(true);
        }

        // Stopping a spin here skips the reward part of PlayAnimation, so no draw is spent for an
        // interrupted spin.
        StopAllCoroutines();
        m_Play = false;
    }

    private void BuyVip(GameObject go)
    {
        Umeng.Analytics.Event("lottery_panel_vip");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        var panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDVIPPanel>();
        if (panel != null)
        {
            // Hiding first lets OnHide run and bring back the main panel's bottom bar before the
            // VIP panel opens.
            this.Hide();
            panel.Show();
        }
    }

    private void OnButtonGiftClick(GameObject go)
    {
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        var main_panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        // No gift button does anything unless a main panel is available.
        if (main_panel != null)
        {
            // The clicked button is identified by its GameObject name, so the four names must
            // match the hierarchy paths bound in OnCreate.
            if (go.name.Equals("BtnGift1"))
            {
                Umeng.Analytics.Event("lottery_panel_shengjiang");
                var giftData = new TDGiftPanelData(28);
                var giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
            else if (go.name.Equals("BtnGift2"))
            {
				// Which order is placed depends on unlock state, checked again at click time.
				// onPurchaseSuccessed reacts to 9 and 12, the second arguments of the role and
				// weapon orders.
				if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock()) {
					Umeng.Analytics.Event("lottery_panel_yuanbao");
					UICommunicator.instance.PayOrder(3, 5);
				} else {
					Umeng.Analytics.Event("lottery_panel_role");
					UICommunicator.instance.PayOrder(34, 9);
				}
            }
            else if (go.name.Equals("BtnGift3"))
            {
				if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
				{
					Umeng.Analytics.Event("lottery_panel_lingcao");
					UICommunicator.instance.PayOrder(10, 6);
				}
				else
				{
					Umeng.Analytics.Event("lottery_panel_weapon");
					UICommunicator.instance.PayOrder(33, 12);
				}
            }
            else if (go.name.Equals("BtnGift4"))
            {
                Umeng.Analytics.Event("lottery_panel_wulinhui");
                var giftData = new TDGiftPanelData(27);
                var giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
                if (giftPanel != null)
                {
                    giftPanel.Show();
                }
            }
        }
    }

	/// <summary>
	/// Returns the key of the first type-2 entry whose equipment level is 0 or below, in dataMap
	/// order. Returns 0 when every such entry has a positive level.
	/// </summary>
	private int WeaponID()
	{
		foreach (var kv in ConfigDataT<TDLotteryData>.dataMap)
		{
			if (kv.Value.type == 2 && DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[kv.Value.index] <= 0)
			{
				return kv.Key;
			}
		}

		return 0;
	}

    /// <summary>
    /// Fills slots in dataMap order and skips type-2 entries, except at slot 4. Slot 4 takes the
    /// weight of whatever entry is reached there, but shows the first still-locked weapon if one
    /// exists. Otherwise it shows that entry itself.
    /// </summary>
    void InitItem()
    {
        m_Probability = new List<int>();
        var index = 0;
        foreach (var kv in ConfigDataT<TDLotteryData>.dataMap)
        {
			if (index == 4)
			{
				if (WeaponID() != 0)
				{
					m_Probability.Add(kv.Value.probability);
					// WeaponID is evaluated a second time here; it gives the same key as the check
					// above because nothing changes in between.
					m_ItemList[index].m_ID = WeaponID();
					m_ItemList[index].Create();
					index++;
				}
				else
				{
					m_Probability.Add(kv.Value.probability);
					m_ItemList[index].m_ID = kv.Key;
					m_ItemList[index].Create();
					index++;
				}	
			}
			else if (kv.Value.type != 2)
			{
				m_Probability.Add(kv.Value.probability);
				m_ItemList[index].m_ID = kv.Key;
				m_ItemList[index].Create();
				index++;
			}
        }
    }

    void OnBtnStartClick(GameObject go)
    {
        Umeng.Analytics.Event("lottery_panel_confirm");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // The sound and analytics event fire even when a spin is already running.
        if (m_Play == true) return;
        var player_data = DataCenter.Instance.PlayerData;
        if (LotteryManager.Instance.IsLottery == true
            && player_data.LotteryCount > 0)
        {
            StartCoroutine(PlayAnimation());
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "抽取次数不足");
        }
    }

    void OnBtnCloseClick(GameObject go)
    {
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Hide();
    }

    IEnumerator InitHightLight()
    {
        // Waits one frame so the GridLayoutGroup has placed the slots before their positions are
        // read.
        yield return new WaitForEndOfFrame();
        // The grid is switched off so that reparenting the highlight into Content does not make it
        // a laid-out cell.
        m_Content.GetComponent<GridLayoutGroup>().enabled = false;
        m_Highlight.SetParent(m_Content);
        m_Highlight.localPosition = m_ItemList[0].transform.localPosition + Vector3.up * 3; ;
        m_Highlight.localScale = Vector3.one;
        // Making it the first sibling draws the highlight behind the slot images.
        m_Highlight.SetAsFirstSibling();

    }

    IEnumerator PlayAnimation()
    {
        m_Play = true;

        var play = true;
        var delay = 0.025f;
        var start_position = 6;
        // UnityEngine.Random.Range with ints excludes the maximum, so slowSteps is between 6 and
        // 11.
        var slowSteps = UnityEngine.Random.Range(start_position, 12); 
        // Turns the chosen slot into its first position on the path.
        var target = m_SpinPath.IndexOf(GetTargetIndex(m_Probability));
        // Worked example with 12 path steps, slowSteps 8, target 2 and m_PathStep 0: 36 + (12 - 6 + 1) +
        // 8 - 0 = 51 steps before the highlight stops.
        var count = m_SpinPath.Count * 3 + (m_SpinPath.Count - (slowSteps - target) + 1) + slowSteps - m_PathStep;
        while (play == true)
        {
            // Wraps back to the start of the path after the previous spin ended on its last step.
            if (m_PathStep >= m_SpinPath.Count) m_PathStep = 0;
            for (; m_PathStep < m_SpinPath.Count; m_PathStep++)
            {
                m_Highlight.localPosition = m_ItemList[m_SpinPath[m_PathStep]].transform.localPosition;
                count--;
                // Once the remaining step count drops to slowSteps or below, each step waits
                // 0.05 s longer than the one before.
                if (count <= slowSteps) delay += 0.05f;
                if (count <= 0)
                {
                    play = false;
                    // The break leaves m_PathStep on the stopping position rather than one past
                    // it.
                    break;
                }
                yield return new WaitForSeconds(delay);
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Cleared before the reward is applied, after a 0.5 s pause on the winning slot.
        m_Play = false;

        var player_data = DataCenter.Instance.PlayerData;
		var role_data_handle = DataCenter.Instance.RoleDataHandle;
        player_data.Lottery = 0;
        player_data.LotteryTime = DateTime.Now;
        // The draw is spent only when the spin finishes.
        player_data.LotteryCount--;

		var prize = new Dictionary<int, int>();
        // The prize dictionary maps the entry's index to its count, for the reward popup only. The
        // actual grant happens below.
        prize.Add(ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].index, ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].count);
        TDGetPropContextInfo prizeInfo = new TDGetPropContextInfo(
            prize,
            new Dictionary<int, int>(),
            null,
            false,
            string.Format("Image/TDIcons/GetPanelTitle")
        );

		var getPropPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(prizeInfo);
        if (getPropPanel != null)
        {
            getPropPanel.Show();
        }

		// Type 2 entries raise an equipment level by 1 instead of adding a prop. The first role
		// whose weaponId matches gets that weapon, and the slots are rebuilt so slot 4 moves to
		// the next locked weapon.
		if (ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].type == 2)
		{
			role_data_handle.AddEquipmentLevel(ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].index, 1);

			foreach (var kv in ConfigDataT<TDRoleData>.dataMap)
			{
				if (kv.Value.weaponId == ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].index)
				{
					role_data_handle.RoleWeaponStateDic[kv.Key] = ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].index;
					break;
				}
			}

			var main_panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
			if (main_panel != null) 
			{
				main_panel.ShowAndSelectRole.RefreshOnShowRole(main_panel.ShowAndSelectRole.OnShowRoleID());
			}

			InitItem();
		}
		else
		{
			player_data.AddProp(ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].index,
			ConfigDataT<TDLotteryData>.dataMap[m_ItemList[m_SpinPath[target]].m_ID].count);
		}


		// Both objects are assigned back after all edits, including when the prize was a prop.
		DataCenter.Instance.RoleDataHandle = role_data_handle;
        DataCenter.Instance.PlayerData = player_data;
    }

    /// <summary>
    /// Scales the weight total by 1000 and divides the roll by 1000 again, giving an integer from 0
    /// to sum − 1. It returns the slot whose cumulative range holds the roll. With weights [10, 20,
    /// 70], a roll of 25 falls in 10 to 29 and gives 1. An empty list gives 0.
    /// </summary>
    int GetTargetIndex(List<int> prob)
    {
        var target = 0;
        var max = prob.Sum() * 1000;
        int roll = rnd.Next(0, max) / 1000;
        for (int i = 0; i < prob.Count(); i++)
        {
            var low = prob.Take(i).Sum();
            var top = prob.Take(i + 1).Sum();
            if (roll >= low && roll < top)
            {
                target = i;
                break;
            }
        }
        return target;
    }

    /// <summary>
    /// When IsLottery is false and draws remain, it shows the time left until the next draw: the
    /// interval from GetIntervalTime minus LotteryManager's CountDownTime. In every other case it
    /// shows the remaining draws out of the cap, 10 for VIP and 5 otherwise.
    /// </summary>
    public string DesShowTime()
    {
        if (LotteryManager.Instance.IsLottery == true)
        {
            return string.Format("免费抽取 {0}/{1}", DataCenter.Instance.PlayerData.LotteryCount, DataCenter.Instance.PlayerData.Vip > 0 ? 10 : 5);
        }

        if (DataCenter.Instance.PlayerData.LotteryCount > 0)
        {
            return string.Format("免费抽取 {0}", filer_time(GetIntervalTime() - LotteryManager.Instance.CountDownTime));
        }
		return string.Format("免费抽取 {0}/{1}", DataCenter.Instance.PlayerData.LotteryCount, DataCenter.Instance.PlayerData.Vip > 0 ? 10 : 5);
    }

    private int GetIntervalTime()
    {
        // Draws used so far: the cap (10 for VIP, 5 otherwise) minus LotteryCount, so a count of
        // 4 out of 5 gives case 1, which is 180 s.
        switch ((DataCenter.Instance.PlayerData.Vip > 0 ? 10 : 5) - DataCenter.Instance.PlayerData.LotteryCount)
        {
            case 0:
                return 60;
            case 1:
                return 3 * 60;
            case 2:
                return 5 * 60;
            default:
                return 10 * 60;
        }
    }

    /// <summary>
    /// Splits seconds into zero-padded minutes and seconds, so 125 becomes "02:05".
    /// </summary>
    public string filer_time(int t)
    {
        int _min = t / 60;
        int _sec = t % 60;
        return _min.ToString("D2") + ":" + _sec.ToString("D2");
    }


    /// <summary>
    /// Runs every frame, so the caption follows the countdown and draw count without any explicit
    /// refresh.
    /// </summary>
    void Update()
    {
        m_Des.SetText(DesShowTime());
    }

    public void onPurchaseSuccessed(int type)
    {
		// Type 12 switches the weapon gift button to its non-weapon look and rebuilds the slots so
		// slot 4 reflects the new unlock state.
		if (type == 12)
		{
			m_GiftBtn3.GetElement<UIImage>("cao").Show();
			m_GiftBtn3.GetElement<UIImage>("weapon").Hide();
			m_GiftBtn3.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 10)));
			InitItem();
		}

		if (type == 9)
		{
			m_GiftBtn2.GetElement<UIImage>("diamond").Show();
			m_GiftBtn2.GetElement<UIImage>("role").Hide();
			m_GiftBtn2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", 3)));
		}
    }

    public void onPurchaseFailed()
    {

    }

    /// <summary>
    /// Static, so every panel instance shares one generator.
    /// </summary>
    private static System.Random rnd = new System.Random();

    /// <summary>
    /// Fills one prize slot from its config entry. m_ID must be a TDLotteryData key whose index is
    /// also a TDPropData key; InitItem sets it before calling Create.
    /// </summary>
    private class Item : UIImage
    {
        public int m_ID;

        protected override void OnCreate()
        {
            base.OnCreate();
            GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", ConfigDataT<TDLotteryData>.dataMap[m_ID].index)));
            GetElement<UIText>("Count").SetText(ConfigDataT<TDPropData>.dataMap[ConfigDataT<TDLotteryData>.dataMap[m_ID].index].name + "x" + ConfigDataT<TDLotteryData>.dataMap[m_ID].count);
        }

    }
}
