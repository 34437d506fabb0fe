/*
 * Shows the player's gold, diamond, energy and Cao counts and turns each counter into a shortcut
 * to a shop page. The texts are filled when the panel shows and again on each PlayerData binding
 * notification, through a watch that OnShow registers and OnHide removes. On show it also picks
 * whether the Cao slot or the Energy slot is visible. Each counter click plays a sound, logs an
 * analytics event and calls OpenShop, which hides the page that was visible and opens or refreshes
 * the shop on the requested tab.
 */
using UnityEngine;

public class TDCommonPanel : UIBoxBase
{
    private UIText m_EnergyText;
    private UIText m_GoldText;
    private UIText m_DiamondText;
    private UIText m_CaoText;

    private Transform m_Cao;
    private Transform m_Energy;

    /// <summary>
    /// The child paths must match the prefab hierarchy. m_Cao and m_Energy are used in OnShow
    /// without a null check, so both children must exist.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        this.m_EnergyText = base.GetElement<UIText>("Energy/Text");
        this.m_GoldText = base.GetElement<UIText>("Gold/Text");
        this.m_DiamondText = base.GetElement<UIText>("Diamond/Text");
        this.m_CaoText = base.GetElement<UIText>("Cao/Text");
        base.GetElement<UIButton>("Energy").OnBindEventClick(new UIButton.VoidDelegate(this.OnButtonEnergyPlusClick));
        base.GetElement<UIButton>("Gold").OnBindEventClick(new UIButton.VoidDelegate(this.OnButtonGoldPlusClick));
        base.GetElement<UIButton>("Diamond").OnBindEventClick(new UIButton.VoidDelegate(this.OnButtonDiamondPlusClick));
        base.GetElement<UIButton>("Cao").OnBindEventClick(new UIButton.VoidDelegate(this.OnButtonCaoPlusClick));

        m_Cao = transform.Find("Cao");
        m_Energy = transform.Find("Energy");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Fills the texts before any notification arrives. CommonUiInfoRefresh ignores its
        // argument, so passing null is harmless.
        this.CommonUiInfoRefresh(null);
        // The same method group is passed to Watch here and to UnWatch in OnHide. Delegate
        // equality then lets the unwatch match this registration.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, CommonUiInfoRefresh);

        TDRolePanel role = GameStateManager.Instance.pCurrentGS.GetUIPage<TDRolePanel>();
        // The Cao slot replaces the Energy slot only while the role panel is visible. The check
        // runs only at show time.
        if (role != null && role.pIsShow)
        {
            m_Cao.gameObject.SetActive(true);
            m_Energy.gameObject.SetActive(false);
        }
        else
        {
            m_Cao.gameObject.SetActive(false);
            m_Energy.gameObject.SetActive(true);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, CommonUiInfoRefresh);
    }

    private void OnButtonEnergyPlusClick(GameObject go)
    {
        Umeng.Analytics.Event("commom_panel_tili");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
            EnumDataDef.AudioType.Sound);
        OpenShop(EnumDataDef.TDShopPage.EnergyPage);
    }

    private void OnButtonGoldPlusClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
            EnumDataDef.AudioType.Sound);
        Umeng.Analytics.Event("commom_panel_yubi");
        OpenShop(EnumDataDef.TDShopPage.MoneyPage);
    }

    private void OnButtonDiamondPlusClick(GameObject go)
    {
        Umeng.Analytics.Event("commom_panel_yuanbao");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
            EnumDataDef.AudioType.Sound);
        // Diamond uses the same MoneyPage as gold, so both buttons open the same shop tab.
        OpenShop(EnumDataDef.TDShopPage.MoneyPage);
    }

    private void OnButtonCaoPlusClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true,
           EnumDataDef.AudioType.Sound);
        Umeng.Analytics.Event("commom_panel_lingcao");
        OpenShop(EnumDataDef.TDShopPage.PropPage);
    }

    /// <summary>
    /// Each value is read from TDPropDataInfo by casting the enum member to an int index. It runs
    /// with null from OnShow and with the watcher's argument on data changes.
    /// </summary>
    public void CommonUiInfoRefresh(object param)
    {
        m_GoldText.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.owngold].ToString());
        m_DiamondText.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.owndiamond].ToString());
        m_EnergyText.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownenergy].ToString());
        m_CaoText.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.owncao].ToString());
    }

    /// <summary>
    /// Creates the shop if needed and records one visible page as its return target. It hides that
    /// page, then shows the shop or re-renders it on the requested tab. If the shop cannot be
    /// created, nothing happens.
    /// </summary>
    void OpenShop(EnumDataDef.TDShopPage page)
    {
        GameState gameState = GameStateManager.Instance.pCurrentGS;
        TDShopPanel shopPanel = gameState.CreateAndGetUIPage<TDShopPanel>();

        if (shopPanel != null)
        {
            // Hides this panel only when the shop is not already open. If the shop is already
            // showing, the common panel stays up and only the tab changes.
            if (!shopPanel.pIsShow)
                Hide();

            TDMainPanel mainPanel = gameState.GetUIPage<TDMainPanel>();
            TDDailyPanel dailyPanel = gameState.GetUIPage<TDDailyPanel>();
            TDRolePanel rolePanel = gameState.GetUIPage<TDRolePanel>();
            TDEquipmentPanel weaponPanel = gameState.GetUIPage<TDEquipmentPanel>();
            TDPassSelectPanel passPanel = gameState.GetUIPage<TDPassSelectPanel>();
            TDEventPanel eventPanel = gameState.GetUIPage<TDEventPanel>();
            TDGiftShopPanel giftShopPanel = gameState.GetUIPage<TDGiftShopPanel>();

            // Only the first visible page in this fixed order is passed to JumpUI and hidden. For
            // example, if both the main and role panels are showing, the main panel is chosen and
            // the role panel stays visible. If none is showing, JumpUI is not called.
            if (mainPanel != null && mainPanel.pIsShow)
            {
                shopPanel.JumpUI(mainPanel);
                mainPanel.Hide();
            }
            else if (dailyPanel != null && dailyPanel.pIsShow)
            {
                shopPanel.JumpUI(dailyPanel);
                dailyPanel.Hide();
            }
            else if (rolePanel != null && rolePanel.pIsShow)
            {
                shopPanel.JumpUI(rolePanel);
                rolePanel.Hide();
            }
            else if (weaponPanel != null && weaponPanel.pIsShow)
            {
                shopPanel.JumpUI(weaponPanel);
                weaponPanel.Hide();
            }
            else if (passPanel != null && passPanel.pIsShow)
            {
                shopPanel.JumpUI(passPanel);
                passPanel.Hide();
            }
            else if (eventPanel != null && eventPanel.pIsShow)
            {
                shopPanel.JumpUI(eventPanel);
                eventPanel.Hide();
            }
            else if (giftShopPanel != null && giftShopPanel.pIsShow)
            {
                shopPanel.JumpUI(giftShopPanel);
                giftShopPanel.Hide();
            }

            // The page type is set before Show or RefreshUI, so both paths render the requested
            // tab.
            shopPanel.SetPageType(page);
            if (shopPanel.pIsShow)
                shopPanel.RefreshUI();
            else shopPanel.Show();
        }

    }

}
