/*
 * Shows one old gift pack and sells it for a shop prop. Setdata stores the pack index and a result
 * callback, and OnShow draws the title and one cloned cell per item. BtnSure takes the prop price
 * from the pack's shop row, grants the items, saves, closes with true and then opens the reward
 * panel. Close passes the outcome to the callback and clears it, so the callback runs once per
 * Setdata.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Old gift pack (DLGiftData[index]): its title and items. BtnSure buys it with the prop its shop
/// row (DLShopData[searchID]) costs and reports true; the old tables name no payment for money
/// packs, so those report false, as does BtnClose.
/// </summary>
public class DLGiftPanel : UIBoxBase
{
    /// <summary>
    /// Key into DLGiftData.dataMap; Setdata must set it before the panel shows.
    /// </summary>
    private int m_Index;
    private Action<bool> m_Action;
    private UIImage m_Title;
    private GameObject m_ItemTemplate;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Title = GetElement<UIImage>("Title");
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        // The template stays hidden; only the clones made in OnShow are switched on.
        m_ItemTemplate.SetActive(false);
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
    }

    public void Setdata(int index, Action<bool> sAction)
    {
        m_Index = index;
        m_Action = sAction;
    }

    /// <summary>
    /// Uses the pack's own items first, then its shop row's items, and otherwise an empty map. It
    /// indexes dataMap[m_Index] directly, so callers check ContainsKey first.
    /// </summary>
    private Dictionary<int, int> Items()
    {
        DLGiftData gift = ConfigDataT<DLGiftData>.dataMap[m_Index];
        if (gift.getItem != null)
            return gift.getItem;
        if (ConfigDataT<DLShopData>.dataMap.ContainsKey(gift.searchID) && ConfigDataT<DLShopData>.dataMap[gift.searchID].getItem != null)
            return ConfigDataT<DLShopData>.dataMap[gift.searchID].getItem;
        return new Dictionary<int, int>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (!ConfigDataT<DLGiftData>.dataMap.ContainsKey(m_Index))
            return;
        m_Title.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/DLCommon/{0}", ConfigDataT<DLGiftData>.dataMap[m_Index].giftTitleId)));
        int i = 0;
        foreach (var item in Items())
        {
            // Cells are named Item0, Item1 and so on, in the order the dictionary enumerates.
            UIElement cell = AddElement<UIElement>(m_ItemTemplate, "Content/Item" + i);
            cell.gameObject.SetActive(true);
            cell.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/CommonIcon/{0}", item.Key)));
            cell.GetElement<UIText>("Count").SetText("x" + item.Value);
            ++i;
        }
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        bool bought = false;
        Dictionary<int, int> got = new Dictionary<int, int>();
        if (ConfigDataT<DLGiftData>.dataMap.ContainsKey(m_Index))
        {
            int shopId = ConfigDataT<DLGiftData>.dataMap[m_Index].searchID;
            PlayerData player = DataCenter.Instance.PlayerData;
            if (ConfigDataT<DLShopData>.dataMap.ContainsKey(shopId))
            {
                DLShopData row = ConfigDataT<DLShopData>.dataMap[shopId];
                // A costItem of 0 means the row names no prop price. A failed MinusProp leaves
                // bought false, so nothing is granted and Close reports false.
                if (row.costItem != 0 && player.MinusProp(row.costItem, row.costValue))
                {
                    foreach (var item in Items())
                    {
                        player.AllAdd(item.Key, item.Value);
                        // Records what was granted, so the reward panel lists the same items and
                        // counts.
                        got[item.Key] = item.Value;
                    }
                    // Saved once, after every item has been added.
                    player.SaveConfigData();
                    bought = true;
                }
            }
        }
        // The panel closes and the callback runs before the reward panel opens.
        Close(bought);
        if (bought)
        {
            new ShowDLGetPropPanel().Init(got, "Image/DLCommon/", "TitleGet");
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Close(false);
    }

    private void Close(bool bought)
    {
        // The callback is taken and cleared before Hide, so it cannot run a second time if Close
        // is reached again.
        Action<bool> action = m_Action;
        m_Action = null;
        Hide();
        if (action != null)
        {
            action(bought);
        }
    }
}
