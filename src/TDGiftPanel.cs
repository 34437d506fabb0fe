/*
 * Shows one shop pack from TDShopData, keyed by the id in the TDGiftPanelData given to
 * SetStateData. That method merges the pack's getItem and rewardItem counts into one icon list and
 * picks the button text, the price image and the close buttons from SystemCaller flags and the
 * pack's cost. The close and back buttons notify the data's listener and then run its cancel
 * action. The confirm button starts a PayOrder with a number chosen per pack id, or opens
 * TDGetPropPanel for some packs, then runs the confirm action once and hides, so it needs
 * SetStateData to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Umeng;

public class TDGiftPanel : UIBoxBase
{
    /// <summary>
    /// Component added at runtime to each child of ItemList; Show looks up the Count, Give and Name
    /// children every time it is called, so each child needs all three.
    /// </summary>
    private class Item : MonoBehaviour
    {
        private Image m_Icon;
        private Text m_Count;
        private Transform m_Give;
        private Text m_Name;

        private void Start()
        {

        }

        public void Show(Sprite _sprite, string _value, bool _give, string _name)
        {
            m_Icon = transform.GetComponent<Image>();
            m_Count = transform.Find("Count").GetComponent<Text>();
            m_Give = transform.Find("Give");
            m_Name = transform.Find("Name").GetComponent<Text>();

            m_Icon.sprite = _sprite;
            // The count text holds both name and amount, so name "Gem" with value "5" reads
            // "Gemx5"; the separate name text is filled but kept hidden.
            m_Count.text = string.Format("{0}x{1}", _name, _value);
            m_Give.gameObject.SetActive(_give);
            m_Name.text = _name;
            m_Name.gameObject.SetActive(false);
        }
    }

    private TDGiftPanelData m_PanelData;

    private UIText m_Name;
    private UIText m_Des;

    private UIButton m_BtnClose;
    private UIButton m_BtnSure;

    private UIImage m_Price;

    private Transform m_ItemListTrans;
    private List<Item> m_ItemList = new List<Item>();

    /// <summary>
    /// Key into TDShopData.dataMap and the selector of the switch in OnBtnSureClick; OnHide sets it
    /// back to 0.
    /// </summary>
    private int m_ID;

    private UIText m_ConfrimBtnText;
    private UIText BtnSpace;
    private UIImage m_Free;
    private UIImage m_Other;
    protected override void OnCreate()
    {
        base.OnCreate();


        m_ItemListTrans = transform.Find("ItemList");

        m_BtnClose = GetElement<UIButton>("BtnClose");
        m_BtnClose.OnBindEventClick(OnBtnCloseClick);

        m_BtnSure = GetElement<UIButton>("BtnSure");
        m_BtnSure.OnBindEventClick(OnBtnSureClick);

        m_Name = GetElement<UIText>("Name");
        m_Des = GetElement<UIText>("Des");

        m_Price = GetElement<UIImage>("Price");

        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnCloseClick);

        m_ConfrimBtnText = GetElement<UIText>("BtnSure/Text");
        BtnSpace = GetElement<UIText>("BtnSure/Space");

        m_Free = GetElement<UIImage>("Free");
        m_Other = GetElement<UIImage>("Other");


    }

    protected override void OnShow()
    {
        base.OnShow();
        // Both checks run on every show, so the space label and the close sprite ("_hud" variant
        // or plain) follow the current SystemCaller flags.
        if (SystemCaller.Instance.BtnSpaceBig())
        {
            BtnSpace.Show();
        }
        else
        {
            BtnSpace.Hide();
        }
        if (SystemCaller.Instance.BtnCloseHUD())
        {
            m_BtnClose.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDGiftPanel/close_hud")));
        }
        else
        {
            m_BtnClose.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDGiftPanel/close")));
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        m_ID = 0;

        m_ItemList.Clear();
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        m_PanelData = data as TDGiftPanelData;
        Dictionary<int, int> rewards_ = new Dictionary<int, int>();
        // The list is rebuilt here; OnHide clears it as well.
        m_ItemList.Clear();

        m_ID = m_PanelData.m_ID;

        // Values 1 and 2 give the same layout; 3 shows the price image; any other value leaves the
        // button text and the three images as they were.
        if (SystemCaller.Instance.Buy_Function() == 1)
        {
            m_ConfrimBtnText.SetText("立即选购");

            m_Price.Hide();
            m_Free.Hide();
            m_Other.Show();
        }
        else if (SystemCaller.Instance.Buy_Function() == 2)
        {
            m_ConfrimBtnText.SetText("立即选购");

            m_Price.Hide();
            m_Free.Hide();
            m_Other.Show();
        }
        else if (SystemCaller.Instance.Buy_Function() == 3)
        {
            m_ConfrimBtnText.SetText("立即购买");

            m_Price.Show();
            m_Free.Hide();
            m_Other.Hide();
        }

        // One Item per ItemList child, in child order; the merged rewards are written to these by
        // position, so there must be at least as many children as merged entries.
        for (int i = 0; i < m_ItemListTrans.childCount; i++)
        {
            Item temp_ = m_ItemListTrans.GetChild(i).gameObject.AddComponent<Item>();
            m_ItemList.Add(temp_);
        }

        // An id repeated in getItem and rewardItem becomes one entry with the summed count:
        // getItem {A:1, B:2} and rewardItem {B:3, C:1} give {A:1, B:5, C:1}.
        foreach (var item in ConfigDataT<TDShopData>.dataMap[m_ID].getItem)
        {
            if (rewards_.ContainsKey(item.Key))
            {
                rewards_[item.Key] += item.Value;
            }
            else
            {
                rewards_.Add(item.Key, item.Value);

            }
        }

        foreach (var item in ConfigDataT<TDShopData>.dataMap[m_ID].rewardItem)
        {
            if (rewards_.ContainsKey(item.Key))
            {
                rewards_[item.Key] += item.Value;
            }
            else
            {
                rewards_.Add(item.Key, item.Value);

            }
        }

        int count_ = 0;


        foreach (var item in rewards_)
        {
            m_ItemList[count_].Show(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", item.Key)), item.Value.ToString(),
                count_ + 1 > ConfigDataT<TDShopData>.dataMap[m_ID].getItem.Count, ConfigDataT<TDPropData>.dataMap[item.Key].name);

            ++count_;
        }

        // Both buttons are shown again here, so a free pack shown earlier does not leave them
        // hidden for a paid one.
        m_BtnClose.Show();
        GetElement<UIButton>("BtnBack").Show();

        // costValue is divided by 100 as an integer: 600 gives "price_6", 650 also gives
        // "price_6", and PriceHUD adds "_hud".
        m_Price.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(
                    string.Format("Image/TDGiftPanel/price_{0}{1}", ConfigDataT<TDShopData>.dataMap[m_ID].costValue / 100,
                    SystemCaller.Instance.PriceHUD() ? "_hud" : string.Empty)));

        m_Name.SetText(ConfigDataT<TDShopData>.dataMap[m_ID].name);
        m_Des.SetText(ConfigDataT<TDShopData>.dataMap[m_ID].des);

        int cost = ConfigDataT<TDShopData>.dataMap[m_ID].costValue;

        // A pack with cost 0 hides both ways out, leaving only the confirm button, and replaces
        // its label.
        if (cost == 0)
        {
            m_BtnClose.Hide();
            GetElement<UIButton>("BtnBack").Hide();

            m_BtnSure.GetElement<UIText>("Text").SetText("立即领取");
        }
    }

    /// <summary>
    /// Hides first, then notifies the listener and runs the cancel action from the data saved
    /// before m_PanelData is cleared.
    /// </summary>
    private void OnBtnCloseClick(GameObject go)
    {
        Analytics.Event("gift_panel_cancel");
        Hide();
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);

        // The listener is notified before the cancel action. Clearing m_PanelData first makes any
        // later click skip both, and keeps the data of a pack that the cancel action opens here.
        TDGiftPanelData data = m_PanelData;
        m_PanelData = null;
        if (data != null && data.m_Listener != null)
        {
            data.m_Listener.onFinish();
        }
        if (data != null && data.m_CancelAction != null)
        {
            data.m_CancelAction();
        }
    }
    private void OnBtnSureClick(GameObject go)
    {
        Analytics.Event("gift_panel_confirm");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);

        // Each listed pack id maps to the second PayOrder argument, and the payment result goes to
        // the get-prop confirm and cancel actions; an id not listed makes no order and opens no
        // page, but the confirm action below still runs and the page still hides.
        switch (m_ID)
        {
            case 3:
                UICommunicator.instance.PayOrder(m_ID, 5, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 6:
                UICommunicator.instance.PayOrder(m_ID, 2, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 9:
                UICommunicator.instance.PayOrder(m_ID, 1, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 10:
                UICommunicator.instance.PayOrder(m_ID, 6, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 24:
                UICommunicator.instance.PayOrder(m_ID, 14, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 25:
                UICommunicator.instance.PayOrder(m_ID, 16, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 26:
                UICommunicator.instance.PayOrder(m_ID, 17, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 27:
                UICommunicator.instance.PayOrder(m_ID, 18, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 28:
                UICommunicator.instance.PayOrder(m_ID, 19, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 29:
                UICommunicator.instance.PayOrder(m_ID, 20, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;

            case 33:
                UICommunicator.instance.PayOrder(m_ID, 12, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 34:
                UICommunicator.instance.PayOrder(m_ID, 9, m_PanelData.m_GetPropConfrimAction, m_PanelData.m_CancelAction);
                break;
            case 30:
            case 31:
            case 32:
                // These packs make no order: TDGetPropPanel opens with the pack's getItem and
                // rewardItem, and the get-prop confirm action becomes that page's callback.
                TDGetPropContextInfo panelData = new TDGetPropContextInfo(ConfigDataT<TDShopData>.dataMap[m_ID].getItem,
                    ConfigDataT<TDShopData>.dataMap[m_ID].rewardItem, 
                    m_PanelData.m_GetPropConfrimAction, 
                    false, 
                    "Image/TDIcons/GetPanelTitle");
                var temp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(panelData) as TDGetPropPanel;
                if (temp != null)
                {
                    temp.Show();
                }
                break;
        }

        // The action is cleared on the data object after it runs, so a later click with the same
        // TDGiftPanelData does not run it again.
        if (m_PanelData != null && m_PanelData.m_ConfirmAction != null)
        {
            m_PanelData.m_ConfirmAction();
            m_PanelData.m_ConfirmAction = null;
        }
        // Hiding comes last, after the order or page request and the confirm action.
        Hide();
    }
}
