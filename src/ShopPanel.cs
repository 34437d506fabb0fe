/*
 * Builds the shop list from every DLShopData row in ascending key order and marks the tab of the
 * current page. Each row becomes a clone of the hidden Content/Item template, and m_RowIds maps
 * the clone's index back to its row key. A click reads that index back from the clicked object's
 * name. With a cost prop set, the click buys the row's items; without one, it hands the row's gift
 * id to UIManager.GiftClick.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Old shop, opened on a page (boxed EnumDataDef.ShopPage): the page tab is marked and the
/// DLShopData rows are listed. A row with a costItem is bought with that prop; any other row opens
/// its gift pack (giftid) through UIManager.GiftClick.
/// </summary>
public class ShopPanel : UIBoxBase
{
    private EnumDataDef.ShopPage m_Page;
    private GameObject m_ItemTemplate;
    /// <summary>
    /// Index i holds the row key of the element "Item{i}". For example, keys 3, 7 and 12 give
    /// Item0→3, Item1→7 and Item2→12.
    /// </summary>
    private List<int> m_RowIds = new List<int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        // The template stays hidden; only its clones are shown.
        m_ItemTemplate.SetActive(false);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        if (data is EnumDataDef.ShopPage)
        {
            // Other data leaves m_Page as it was.
            m_Page = (EnumDataDef.ShopPage)data;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        foreach (EnumDataDef.ShopPage page in System.Enum.GetValues(typeof(EnumDataDef.ShopPage)))
        {
            // Every page needs a Tabs/{name}/Selected child, and only the matching tab's marker is
            // turned on.
            transform.Find("Tabs/" + page.ToString() + "/Selected").gameObject.SetActive(page == m_Page);
        }

        m_RowIds.Clear();
        List<int> keys = new List<int>(ConfigDataT<DLShopData>.dataMap.Keys);
        // Sorting fixes the row order, because dataMap's key order is not used.
        keys.Sort();
        foreach (int key in keys)
        {
            DLShopData row = ConfigDataT<DLShopData>.dataMap[key];
            UIButton item = AddElement<UIButton>(m_ItemTemplate, "Content/Item" + m_RowIds.Count);
            item.gameObject.SetActive(true);
            item.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/CommonIcon/{0}", row.artId)));
            item.GetElement<UIText>("Price").SetText(row.costValue.ToString());
            item.OnBindEventClick(OnItemClick);
            m_RowIds.Add(key);
        }
    }

    private void OnItemClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        int index;
        // A name whose tail is not a number, or an index outside this showing's rows, is ignored.
        if (!int.TryParse(go.name.Substring("Item".Length), out index) || index < 0 || index >= m_RowIds.Count)
            return;
        DLShopData row = ConfigDataT<DLShopData>.dataMap[m_RowIds[index]];
        // A costItem of 0 marks a gift-pack row.
        if (row.costItem == 0)
        {
            UIManager.Instance.GiftClick(row.giftid);
            return;
        }

        PlayerData player = DataCenter.Instance.PlayerData;
        // MinusProp returns true when the cost was taken; only then are the items granted.
        if (player.MinusProp(row.costItem, row.costValue))
        {
            Dictionary<int, int> got = new Dictionary<int, int>();
            if (row.getItem != null)
            {
                foreach (var item in row.getItem)
                {
                    player.AllAdd(item.Key, item.Value);
                    got[item.Key] = item.Value;
                }
            }
            // The data is saved once, after all the items have been added.
            player.SaveConfigData();
            new ShowDLGetPropPanel().Init(got, "Image/DLCommon/", "TitleGet");
        }
        else
        {
            DLTipPanel tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(new TipData(EnumDataDef.TipType.Confirm, "道具不足"));
            if (tip != null)
            {
                tip.Show();
            }
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
    }
}
