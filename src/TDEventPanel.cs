/*
 * Builds its rows each time it is shown. The tier keys are sorted ascending, each row becomes a
 * copy of the hidden template named Item plus its index, and the row's items are joined into one
 * line. The shared currency bar is shown with the panel and hidden with it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event page: the recharge tiers of TDRechargeData (amount and items) beside the amount recharged
/// so far (PlayerData.TDAmount, in cents), with the currency bar. Back returns to the panel that
/// opened it.
/// </summary>
public class TDEventPanel : UIBoxBase
{
    private UIText m_Amount;
    private GameObject m_ItemTemplate;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
        m_Amount = GetElement<UIText>("Amount/Text");
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        // The template itself stays hidden, and only the copies made in OnShow are switched on.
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

        int amount = DataCenter.Instance.PlayerData.TDAmount;
        // Integer division drops the cents: 1999 shows as 19.
        m_Amount.SetText(string.Format("{0}元", amount / 100));

        List<int> keys = new List<int>(ConfigDataT<TDRechargeData>.dataMap.Keys);
        keys.Sort();
        for (int i = 0; i < keys.Count; i++)
        {
            TDRechargeData row = ConfigDataT<TDRechargeData>.dataMap[keys[i]];
            UIElement item = AddElement<UIElement>(m_ItemTemplate, "Content/Item" + i);
            item.gameObject.SetActive(true);
            item.GetElement<UIText>("Money").SetText(string.Format("累计充值{0}元", row.money));
            List<string> names = new List<string>();
            if (row.getItem != null)
            {
                foreach (var prop in row.getItem)
                {
                    // A prop id with no TDPropData row is shown as the bare id, so an unknown id
                    // 123 with count 3 reads 123x3.
                    string name = ConfigDataT<TDPropData>.dataMap.ContainsKey(prop.Key) ? ConfigDataT<TDPropData>.dataMap[prop.Key].name : prop.Key.ToString();
                    names.Add(string.Format("{0}x{1}", name, prop.Value));
                }
            }
            // Entries are separated by one space, and a null getItem leaves the text empty.
            item.GetElement<UIText>("Items").SetText(string.Join(" ", names.ToArray()));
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

    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        // PrePanel is the panel passed when this one was created. Without one, the main panel is
        // created and shown instead.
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
