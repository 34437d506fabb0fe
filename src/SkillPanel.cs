/*
 * Shows a role's name and sells the full-level payment for that role. SetStateData keeps the
 * PackagePaymentInfo, and OnShow registers the panel so PurchaseManager can call
 * onPurchaseSuccessed. OnHide unregisters the panel and runs the callback. A successful payment
 * raises the role, records the price, saves and then hides, and that hide runs the callback.
 */
using UnityEngine;

/// <summary>
/// Old full-level offer for a role (PackagePaymentInfo from CharacterPanel): BtnSure orders the
/// full-level payment (13); when it is paid the role goes to its top level. Closing, after a
/// purchase or not, runs the info's MaxUpGiftCallBack.
/// </summary>
public class SkillPanel : UIBoxBase, IPurchase
{
    private const int FULL_LEVEL_PAYMENT = 13;

    private PackagePaymentInfo m_Info;
    private UIText m_Name;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Name = GetElement<UIText>("Content/Name");
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        PackagePaymentInfo info = data as PackagePaymentInfo;
        if (info != null)
        {
            m_Info = info;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The panel is registered only while shown, because OnHide removes it, so a payment that
        // finishes after closing never reaches this panel.
        PurchaseManager.Instance.RegisterNotify(this);
        if (m_Info != null && ConfigDataT<RoleData>.dataMap.ContainsKey(m_Info.OnshowRoleID))
        {
            m_Name.SetText(ConfigDataT<RoleData>.dataMap[m_Info.OnshowRoleID].name);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        PackagePaymentInfo info = m_Info;
        // m_Info is cleared before the callback runs, so a later success notice returns early and
        // a second OnHide has no callback to run.
        m_Info = null;
        if (info != null && info.MaxUpGiftCallBack != null)
        {
            info.MaxUpGiftCallBack();
        }
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        PurchaseManager.Instance.OrderItem(FULL_LEVEL_PAYMENT, null, SystemCaller.Instance.setOrderShow());
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
    }

    public void onPurchaseSuccessed(int type)
    {
        // Other payment types are ignored, and so is a notice that arrives once the info has been
        // cleared.
        if (type != FULL_LEVEL_PAYMENT || m_Info == null)
            return;
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // The role's maxGrde from TDRoleData is passed to AddRoleLevel, and the handle is then
        // written back through the DataCenter property.
        roles.AddRoleLevel(m_Info.OnshowRoleID, ConfigDataT<TDRoleData>.dataMap[m_Info.OnshowRoleID].maxGrde);
        DataCenter.Instance.RoleDataHandle = roles;
        // The paid price is added to TDAmount, the total that the event screens divide by 100 to
        // show.
        DataCenter.Instance.PlayerData.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;
        DataCenter.Instance.PlayerData.SaveConfigData();
        Hide();
    }

    public void onPurchaseFailed()
    {
    }
}
