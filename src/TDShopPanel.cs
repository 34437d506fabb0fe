/*
 * Lists the TDShopData rows of one page and sells them. RefreshUI clears the generated rows and
 * builds one button per matching row in ascending key order, storing each key in m_RowIds at the
 * position its button name carries. OnItemClick uses that position to map a click back to its key.
 * Rows with a cost prop are paid on the spot from PlayerData, while rows without one open the gift
 * popup. Tab buttons change the page and rebuild, and JumpUI sets where Back goes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shop: one row per TDShopData entry whose page is the current page (the gold page at first). A
/// row with a costItem is bought with that prop; any other row is a pack paid with money, sold
/// through its gift popup (TDGiftPanel → UICommunicator.PayOrder). Back returns to the panel given
/// to JumpUI.
/// </summary>
public class TDShopPanel : UIBoxBase
{
    /// <summary>
    /// This is the page filter: RefreshUI keeps only rows whose page equals this value cast to int.
    /// </summary>
    private EnumDataDef.TDShopPage m_PageType = EnumDataDef.TDShopPage.MoneyPage;
    private UIBoxBase m_JumpUI;
    private GameObject m_ItemTemplate;
    /// <summary>
    /// Holds row keys in button order, so index n belongs to the button named Item plus n.
    /// </summary>
    private List<int> m_RowIds = new List<int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
        GetElement<UIButton>("BtnGift").OnBindEventClick(OnBtnGiftClick);
        foreach (EnumDataDef.TDShopPage page in Enum.GetValues(typeof(EnumDataDef.TDShopPage)))
        {
            // Each tab is found by its enum member's name, and OnTabClick parses the clicked
            // object's name back into that member, so tab object names must match the member
            // names.
            GetElement<UIButton>("Tabs/" + page.ToString()).OnBindEventClick(OnTabClick);
        }
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        m_ItemTemplate.SetActive(false);
    }

    protected override void OnShow()
    {
        base.OnShow();
        TDCommonPanel common = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>();
        if (common != null)
        {
            common.Show();
        }
        RefreshUI();
    }

    protected override void OnHide()
    {
        base.OnHide();
        TDCommonPanel common = GameStateManager.Instance.pCurrentGS.GetUIPage<TDCommonPanel>();
        if (common != null)
        {
            common.Hide();
        }
    }

    /// <summary>
    /// The panel that Back returns to.
    /// </summary>
    public void JumpUI(UIBoxBase box)
    {
        // Kept until Back uses it. Back then clears it, so a later opening without JumpUI returns
        // to the main panel.
        m_JumpUI = box;
    }

    public void SetPageType(EnumDataDef.TDShopPage page)
    {
        // Only stores the page. The rows change on the next RefreshUI, which OnShow and OnTabClick
        // call.
        m_PageType = page;
    }

    /// <summary>
    /// Rebuilds the rows of the current page.
    /// </summary>
    public void RefreshUI()
    {
        // Old rows are removed first so that a page switch leaves no rows from the previous page.
        RemoveDynamicElements();
        m_RowIds.Clear();
        List<int> keys = new List<int>(ConfigDataT<TDShopData>.dataMap.Keys);
        keys.Sort();
        foreach (int key in keys)
        {
            TDShopData row = ConfigDataT<TDShopData>.dataMap[key];
            if (row.page != (int)m_PageType)
                continue;
            UIButton item = AddElement<UIButton>(m_ItemTemplate, "Content/Item" + m_RowIds.Count);
            item.gameObject.SetActive(true);
            item.GetElement<UIText>("Name").SetText(row.name);
            item.GetElement<UIText>("Des").SetText(row.des);
            item.GetElement<UIText>("Price").SetText(PriceText(row));
            // The icon path uses the first granted prop id, or the row id if the row grants
            // nothing.
            item.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", FirstItem(row))));
            item.OnBindEventClick(OnItemClick);
            m_RowIds.Add(key);
        }
    }

    private static string PriceText(TDShopData row)
    {
        if (row.costItem != 0)
        {
            string unit = ConfigDataT<TDPropData>.dataMap.ContainsKey(row.costItem) ? ConfigDataT<TDPropData>.dataMap[row.costItem].name : string.Empty;
            // A prop price shows the raw amount followed by the prop's name, and an unknown prop
            // gets no unit.
            return string.Format("{0}{1}", row.costValue, unit);
        }
        // A money price is in cents: 600 shows as 6元.
        return string.Format("{0}元", row.costValue / 100);
    }

    private static int FirstItem(TDShopData row)
    {
        if (row.getItem != null)
        {
            // Returns the first key the dictionary enumerates. An empty or null getItem falls back
            // to row.id.
            foreach (var item in row.getItem)
                return item.Key;
        }
        return row.id;
    }

    private void OnItemClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        int index;
        if (!int.TryParse(go.name.Substring("Item".Length), out index) || index < 0 || index >= m_RowIds.Count)
            return;
        TDShopData row = ConfigDataT<TDShopData>.dataMap[m_RowIds[index]];
        if (row.costItem == 0)
        {
            // A pack paid with money: its gift popup places the order (UICommunicator.PayOrder)
            // with the pack's payment.
            TDGiftPanel gift = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(new TDGiftPanelData(row.id));
            if (gift != null)
            {
                gift.Show();
            }
            return;
        }

        PlayerData player = DataCenter.Instance.PlayerData;
        // The prop is spent only when the player has enough of it. Otherwise nothing changes and a
        // tip names the prop.
        if (player.CheckPropEnough(row.costItem, row.costValue))
        {
            player.MinusProp(row.costItem, row.costValue);
            if (row.getItem != null)
                foreach (var item in row.getItem)
                    player.AddProp(item.Key, item.Value);
            // rewardItem is granted on top of getItem, and both are saved together by one
            // SaveConfigData.
            if (row.rewardItem != null)
                foreach (var item in row.rewardItem)
                    player.AddProp(item.Key, item.Value);
            player.SaveConfigData();

            // For the reward panel, a null getItem is replaced with an empty dictionary, while
            // rewardItem is passed as it is.
            TDGetPropContextInfo info = new TDGetPropContextInfo(row.getItem ?? new Dictionary<int, int>(), row.rewardItem, null, false, "Image/TDIcons/GetPanelTitle");
            TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(info);
            if (panel != null)
            {
                panel.Show();
            }
        }
        else
        {
            string unit = ConfigDataT<TDPropData>.dataMap.ContainsKey(row.costItem) ? ConfigDataT<TDPropData>.dataMap[row.costItem].name : string.Empty;
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, unit + "不足");
        }
    }

    private void OnTabClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        // Enum.Parse throws when the object name is not a TDShopPage member.
        SetPageType((EnumDataDef.TDShopPage)Enum.Parse(typeof(EnumDataDef.TDShopPage), go.name));
        RefreshUI();
    }

    /// <summary>
    /// The gift button: counted (the main menu's shop badge stays on until the first click) and
    /// opens the gift shop.
    /// </summary>
    private void OnBtnGiftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        PlayerData player = DataCenter.Instance.PlayerData;
        player.TDShopPanelGiftBtnClickCount++;
        player.SaveConfigData();

        // The shop passes itself as the gift shop's previous panel, so the gift shop's Back
        // returns here. The shop hides only if the gift shop was created.
        TDGiftShopPanel giftShop = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftShopPanel>(null, this);
        if (giftShop != null)
        {
            Hide();
            giftShop.Show();
        }
    }

    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        UIBoxBase back = m_JumpUI;
        m_JumpUI = null;
        if (back == null)
        {
            back = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        }
        if (back != null)
        {
            back.Show();
        }
    }
}
