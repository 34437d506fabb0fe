/*
 * Lists every TDShopData row with page 0, in ascending key order, as a button made from a hidden
 * template. m_GiftIds keeps the row keys in the same order as the buttons, so a click maps a
 * button back to its key. The currency bar is shown with the panel and hidden with it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gift shop, opened from the shop's gift button: one tile per TDShopData pack that no shop page
/// shows (page 0), each opening its pack in TDGiftPanel. Back returns to the panel that opened it.
/// </summary>
public class TDGiftShopPanel : UIBoxBase
{
    private GameObject m_ItemTemplate;
    private List<int> m_GiftIds = new List<int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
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

        // m_GiftIds is rebuilt on each show so that its positions match the numbers in the new
        // button names.
        m_GiftIds.Clear();
        List<int> keys = new List<int>(ConfigDataT<TDShopData>.dataMap.Keys);
        keys.Sort();
        foreach (int key in keys)
        {
            TDShopData row = ConfigDataT<TDShopData>.dataMap[key];
            if (row.page != 0)
                continue;
            UIButton item = AddElement<UIButton>(m_ItemTemplate, "Content/Item" + m_GiftIds.Count);
            item.gameObject.SetActive(true);
            item.GetElement<UIText>("Name").SetText(row.name);
            // costValue is in cents and integer division drops the remainder: 650 shows as 6元.
            item.GetElement<UIText>("Price").SetText(string.Format("{0}元", row.costValue / 100));
            item.OnBindEventClick(OnItemClick);
            m_GiftIds.Add(key);
        }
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

    private void OnItemClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        int index;
        // The index is read from the text after Item in the clicked object's name, so Item2
        // selects m_GiftIds[2]. A name that does not parse, or an index out of range, does
        // nothing.
        if (!int.TryParse(go.name.Substring("Item".Length), out index) || index < 0 || index >= m_GiftIds.Count)
            return;
        TDGiftPanel gift = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(new TDGiftPanelData(m_GiftIds[index]));
        if (gift != null)
        {
            gift.Show();
        }
    }

    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        // Back shows the panel passed at creation, such as the shop, or the main panel when none
        // was passed.
        UIBoxBase back = PrePanel;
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
