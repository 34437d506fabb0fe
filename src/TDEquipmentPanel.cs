/*
 * Drives an equipment screen for one role: it shows the role model, lets the player pick the
 * weapon or one of four gear slots, and shows one of three nested sub-views for that slot.
 * UIRefresh is the hub. Slot buttons, role switches and purchase callbacks change m_CurrentType or
 * m_OnShowRoleID and then call it. It reads the slot's stored level and shows NoBuy at level 0,
 * CanUpgrade below MaxLevel, and FullLevel otherwise. The sub-views hold a reference back to the
 * panel so they can rerun its refresh after spending props or completing a purchase. Between
 * OnShow and OnHide the panel is registered with PurchaseManager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UGUI;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Implements IPurchase so that, while shown, purchase results reach onPurchaseSuccessed and
/// refresh whichever sub-view matches the stored level.
/// </summary>
public class TDEquipmentPanel : UIBoxBase, IPurchase
{
	/// <summary>
	/// Created once in OnCreate and re-initialised with the RawImage on every OnShow. After a left
	/// or right arrow click it is the source of the shown role id.
	/// </summary>
	private ShowAndSelectRole m_ShowAndSelectRole;
	private NoBuy m_NoBuy;
	private CanUpgrade m_CanUpgrade;
	/// <summary>
	/// Sub-view for a slot whose level has reached MaxLevel. Its Icon is also where the type 13
	/// purchase effect is anchored.
	/// </summary>
	private FullLevel M_FullLevel;
	/// <summary>
	/// One shared tips view, handed to CanUpgrade and FullLevel through SetID. It is hidden on
	/// every OnShow.
	/// </summary>
	private Tips m_Tips;

	private UIButton m_Clothes;
	private UIButton m_Hat;
	private UIButton m_Trousers;
	private UIButton m_Shoes;
	private UIButton m_Weapon;

	/// <summary>
	/// Moved under whichever gear button is selected. Only m_WeaponFlag or this flag is visible
	/// after a refresh.
	/// </summary>
	private UIImage m_EquipmentFlag;
	private UIImage m_WeaponFlag;

	/// <summary>
	/// Defaults to weapon, the first enum member and value 0, so the first refresh shows the weapon
	/// slot unless the guide selects clothes.
	/// </summary>
	private CurrentType m_CurrentType;

	/// <summary>
	/// Replaced by SetStateData and by role switching. Every config lookup in UIRefresh and OnShow
	/// uses this id, so it must be a key of TDRoleData.dataMap.
	/// </summary>
	private int m_OnShowRoleID = 1101;

	private UIImage m_RoleLock;

	public int OnShowRoleID
	{
		get
		{
			return m_OnShowRoleID;
		}
	}

    /// <summary>
    /// Guide overlay, active only while the equipment guide step runs in OnShow.
    /// </summary>
    private Transform Guide;
    private UIText GuideText;
    /// <summary>
    /// CanUpgrade hides this arrow through its panel reference after any upgrade click, and the
    /// weapon button hides it too.
    /// </summary>
    [HideInInspector]
    public UIImage GuideArrow;

    /// <summary>
    /// Exposes the CanUpgrade upgrade button. It is only valid after OnCreate has attached
    /// CanUpgrade.
    /// </summary>
    public Transform GuideUpgradeBtn
    {
        get
        {
            return m_CanUpgrade.UpgradeBtn.transform;
        }
    }

    public UIButton Weapon
    {
        get
        {
            return m_Weapon;
        }
    }

    /// <summary>
    /// Counts clicks on the guide overlay. Click 0 changes the text and records the guide as seen,
    /// click 1 closes the overlay and shows the arrow, and later clicks only increment. It is not
    /// reset on later shows.
    /// </summary>
    private int guideIndex = 0;
    /// <summary>
    /// Effects spawned for purchase type 13. OnHide despawns them through SpawnManager and clears
    /// the list.
    /// </summary>
    private List<EffectItem> levelEff = new List<EffectItem>();

	protected override void OnCreate ()
	{
		base.OnCreate ();

		// The role display is built only once, so showing the panel again reuses the same
		// instance.
		if(m_ShowAndSelectRole == null)
		{
			m_ShowAndSelectRole = new ShowAndSelectRole();
		}

		this.GetElement<UIButton>("btnBack").OnBindEventClick(OnBtnBackClick);

		m_Weapon = this.GetElement<UIButton> ("WeaponIcon/icon");
		m_Weapon.OnBindEventClick(OnBtnWeaponClick);

		m_Clothes = this.GetElement<UIButton>("Equipment/Clothes");
		m_Clothes.OnBindEventClick(OnBtnClothesClick);

		m_Hat = this.GetElement<UIButton>("Equipment/Hat");
		m_Hat.OnBindEventClick(OnBtnHatClick);

		m_Trousers = this.GetElement<UIButton>("Equipment/Trousers");
		m_Trousers.OnBindEventClick(OnBtnTrousersClick);

		m_Shoes = this.GetElement<UIButton>("Equipment/Shoes");
		m_Shoes.OnBindEventClick(OnBtnShoesClick);

		m_EquipmentFlag = this.GetElement<UIImage>("Equipment/flag");

		m_WeaponFlag = this.GetElement<UIImage>("WeaponIcon/HightLight");

		// Each sub-view is attached at runtime as a component on a child object with a fixed name.
		// Create is called straight after AddComponent, before any Show, SetInfo or SetID reaches
		// the component. Renaming a child breaks the Find call with a NullReferenceException.
		m_NoBuy = transform.Find("NoBuy").gameObject.AddComponent<NoBuy>();
		m_NoBuy.Create();

		m_CanUpgrade = transform.Find("CanUpgrade").gameObject.AddComponent<CanUpgrade>();
		m_CanUpgrade.Create();

		M_FullLevel = transform.Find("FullLevel").gameObject.AddComponent<FullLevel>();
		M_FullLevel.Create();

		m_Tips = transform.Find("Tips").gameObject.AddComponent<Tips>();
		m_Tips.Create();

		// Both arrows share one handler, which passes the clicked object on to ShowAndSelectRole
		// unchanged.
		this.GetElement<UIButton>("BtnLeft").OnBindEventClick(SelecteRole);
		this.GetElement<UIButton>("BtnRight").OnBindEventClick(SelecteRole);

		m_RoleLock = this.GetElement<UIImage>("RoleLock");

        Guide = transform.Find("Guide");
        GuideText = this.GetElement<UIText>("Guide/Image (1)/Text");
        GuideArrow = this.GetElement<UIImage>("GuideArrow");
    }

	/// <summary>
	/// The state data is unboxed straight to int. A boxed non-int throws InvalidCastException and
	/// null throws NullReferenceException, so callers must pass a role id.
	/// </summary>
	public override void SetStateData (object data, UIBoxBase prePanel = null)
	{
		base.SetStateData (data, prePanel);
		m_OnShowRoleID = (int)data;
	}

	/// <summary>
	/// The steps run in order: register for purchase notices, bind and refresh the role model, show
	/// the shared common panel, refresh the slot view, set the four gear icons, reset the tips and
	/// flags, then optionally open gift popups and start the guide.
	/// </summary>
	protected override void OnShow ()
	{
		base.OnShow ();
        PurchaseManager.Instance.RegisterNotify(this);
        m_ShowAndSelectRole.Init (this.GetElement<UIRawImage>("RawImage"),0);
		m_ShowAndSelectRole.RefreshOnShowRole (m_OnShowRoleID);
		TDCommonPanel commonUI = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>();
		if (null != commonUI)
		{
			commonUI.Show();
		}
        // The refresh runs first. The four gear sprites below are then loaded from
        // "Image/TDIcons/{id}" using the role's config ids, so a clothesID of 2001 loads
        // "Image/TDIcons/2001".
        UIRefresh();
		m_Clothes.GetElement<UIImage>("Clothes").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID)));
		m_Hat.GetElement<UIImage>("Hat").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID)));
		m_Trousers.GetElement<UIImage>("Trousers").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID)));
		m_Shoes.GetElement<UIImage>("Shoes").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID)));

		// These calls override the flags UIRefresh just set: the weapon highlight is shown and the
		// gear flag hidden.
		m_Tips.Hide ();
		m_WeaponFlag.Show ();
		m_EquipmentFlag.Hide ();

        // Gift popups open only when the current game state is not loading.
        if (!GameStateManager.Instance.pCurrentGS.IsLoading)
        {
            // When GiftPopUp_Function returns 2, the first gift panel is built with two callbacks,
            // and each one opens the second gift if its id is configured. For any other value only
            // the first gift opens. Each gift opens only when its id is a key of
            // TDShopData.dataMap.
            if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() == 2)
            {
                if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift1()))
                {
                    // The second and fourth constructor arguments carry identical lambdas.
                    // Whichever one TDGiftPanel invokes, it opens EquipmentPopUpGift2's panel.
                    TDGiftPanelData data = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift1(),
                        null,
                        () => {
                            if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift2()))
                            {
                                TDGiftPanelData data1 = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift2());
                                TDGiftPanel secondGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data1);
                                if (secondGiftPanel != null)
                                {
                                    secondGiftPanel.Show();
                                }
                            }
                        },
                        null,
                        ()=> {
                            if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift2()))
                            {
                                TDGiftPanelData data2 = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift2());
                                TDGiftPanel secondGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data2);
                                if (secondGiftPanel != null)
                                {
                                    secondGiftPanel.Show();
                                }
                            }
                        }
                        );
                    TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                    if (giftPanel != null)
                    {
                        giftPanel.Show();
                    }
                }
            }
            else
            {
                if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift1()))
                {
                    TDGiftPanelData data = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.EquipmentPopUpGift1());
                    TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                    if (giftPanel != null)
                    {
                        giftPanel.Show();
                    }
                }
            }
        }

        // The guide starts only when curUnlockPass equals 4 and EquipmentGuide is still 0. The
        // first guide click raises EquipmentGuide and saves it, so later shows skip this branch.
        if (DataCenter.Instance.PassData.curUnlockPass == 4 && DataCenter.Instance.PlayerData.EquipmentGuide == 0)
        {
            Guide.gameObject.SetActive(true);
            GuideArrow.Hide();
            GuideText.SetText("刚刚获得的材料，就可以用来在这里升级装备");
            // The handler is assigned, not added, so repeated shows replace it rather than
            // stacking it.
            EventTriggerListener.Get(Guide.gameObject).onClick = GuideEvent;
            // Selects the clothes slot as if its button were clicked, so the button sound also
            // plays.
            OnBtnClothesClick(m_Clothes.gameObject);
        }
        else
        {
            Guide.gameObject.SetActive(false);
            GuideArrow.Hide();
        }
    }

	/// <summary>
	/// Undoes OnShow: stops purchase notices, hides the common panel, releases the role model,
	/// hides NoBuy if it is open, and despawns the type 13 effects.
	/// </summary>
	protected override void OnHide ()
	{
		base.OnHide ();
        PurchaseManager.Instance.UnRegisterNotify(this);
        TDCommonPanel commonUI = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDCommonPanel>();
		if (null != commonUI)
		{
			commonUI.Hide();
		}
		m_ShowAndSelectRole.RoleDisplayRelease ();
		if(m_NoBuy.pIsShow)
		{
			m_NoBuy.Hide ();
		}

        for (int i = 0; i < levelEff.Count; i++)
        {
            SpawnManager.Instance.DespawnEffect(levelEff[i].transform);
        }
        levelEff.Clear();
	}

	/// <summary>
	/// Acts only when the displayed role is still locked. It hides this panel and opens the
	/// buy-role page with BackUI(this), which the buy page receives so it can return here. The role
	/// id is read from the role display.
	/// </summary>
	public void BuyRolePanel()
	{
		if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock (m_ShowAndSelectRole.OnShowRoleID()))
		{
			Hide ();
			TDBuyRolePanel p = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(m_ShowAndSelectRole.OnShowRoleID());
			if (null != p)
			{
				p.BackUI (this);
				p.Show ();
			}
		}
	}

    /// <summary>
    /// Steps through the guide overlay's clicks using guideIndex, as described on that field.
    /// </summary>
    void GuideEvent(GameObject go)
    {
        if (guideIndex == 0)
        {
            GuideText.SetText("升级装备后可以让你在游戏中得分更高");
            // Raising and saving EquipmentGuide here stops OnShow from starting the guide again.
            DataCenter.Instance.PlayerData.EquipmentGuide++;
            DataCenter.Instance.PlayerData.SaveConfigData();
        }
        else if (guideIndex == 1)
        {
            Guide.gameObject.SetActive(false);
            GuideArrow.Show();
        }
        guideIndex++;
    }

	/// <summary>
	/// Switches role through the display, copies the new id into the panel, and forces the weapon
	/// slot. If the weapon is below MaxLevel it opens the skill preview, then refreshes the views
	/// and reloads the four gear icons for the new role.
	/// </summary>
	private void SelecteRole(GameObject go)
	{
		AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true);
		m_ShowAndSelectRole.OnSelectRoleClick (go);
		m_OnShowRoleID = m_ShowAndSelectRole.OnShowRoleID();
		m_CurrentType = CurrentType.weapon;

		// The weapon's stored level is compared with its config MaxLevel. For example, level 3
		// with MaxLevel 10 opens the preview, and level 10 does not.
		if (DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[OnShowRoleID].weaponId]
              < ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[OnShowRoleID].weaponId].MaxLevel)
		{ 
			TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
			if (skillShowPanel != null && skillShowPanel != null)
			{
				skillShowPanel.Show ();
				skillShowPanel.UIShow(OnShowRoleID);
			}
		}
		UIRefresh ();

		m_Clothes.GetElement<UIImage>("Clothes").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID)));
		m_Hat.GetElement<UIImage>("Hat").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID)));
		m_Trousers.GetElement<UIImage>("Trousers").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID)));
		m_Shoes.GetElement<UIImage>("Shoes").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID)));
	}

	/// <summary>
	/// The main panel receives the role id from the display, so the role picked here carries over.
	/// </summary>
	private void OnBtnBackClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		Hide ();
		TDMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
		if (null != mainPanel)
		{
			mainPanel.SetRoleID (m_ShowAndSelectRole.OnShowRoleID());
			mainPanel.Show ();
		}
	}

	/// <summary>
	/// Same weapon-level check as SelecteRole: the preview opens only while the weapon can still be
	/// upgraded. The guide arrow is hidden before the refresh.
	/// </summary>
	private void OnBtnWeaponClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		m_CurrentType = CurrentType.weapon;
		if (DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[OnShowRoleID].weaponId]
            < ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[OnShowRoleID].weaponId].MaxLevel)
		{
			TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
			if (skillShowPanel != null && skillShowPanel != null)
			{
				skillShowPanel.Show ();
				skillShowPanel.UIShow(OnShowRoleID);
			}
		}
        GuideArrow.Hide();
        UIRefresh();
	}

	/// <summary>
	/// Each gear button only sets the slot type and refreshes. UIRefresh chooses the sub-view and
	/// moves the flag.
	/// </summary>
	private void OnBtnClothesClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		m_CurrentType = CurrentType.clothes;
		UIRefresh ();
	}

	private void OnBtnHatClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		m_CurrentType = CurrentType.hat;
		UIRefresh ();
	}

	private void OnBtnTrousersClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		m_CurrentType = CurrentType.trousers;
		UIRefresh ();
	}

	private void OnBtnShoesClick(GameObject go)
	{
		AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
		m_CurrentType = CurrentType.shoes;
		UIRefresh ();
	}

	/// <summary>
	/// Shows the lock overlay when the role is locked, then for the current slot gets the equipment
	/// id from the role config and its level from RoleEquipmentLevelDic. Level 0 shows NoBuy, a
	/// level below TDEquipmentData MaxLevel shows CanUpgrade, and anything else shows FullLevel.
	/// With MaxLevel 10, levels 0, 4 and 10 give NoBuy, CanUpgrade and FullLevel. Each branch shows
	/// one view and hides the other two before filling the visible one.
	/// </summary>
	public void UIRefresh()
	{
		RoleDataHandle handle = DataCenter.Instance.RoleDataHandle;

		if(!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock (m_OnShowRoleID))
		{
			m_RoleLock.Show ();
		}
		else
		{
			m_RoleLock.Hide ();
		}

		switch (m_CurrentType)
		{
		// The weapon slot uses the weapon highlight. The gear flag is hidden but stays under its
		// last parent.
		case CurrentType.weapon:
                if (handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId] == 0)
                {
                    m_NoBuy.Show();
                    m_CanUpgrade.Hide();
                    M_FullLevel.Hide();
                    m_NoBuy.SetInfo(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId, this);
                }
                else if (handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId]
                    < ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId].MaxLevel)
                {
                    m_NoBuy.Hide();
                    m_CanUpgrade.Show();
                    M_FullLevel.Hide();
                    m_CanUpgrade.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId, m_CurrentType, this, m_Tips);
                }
                else
                {
                    m_NoBuy.Hide();
                    m_CanUpgrade.Hide();
                    M_FullLevel.Show();
                    M_FullLevel.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId, m_CurrentType, m_Tips);
                }
			m_EquipmentFlag.Hide ();
			m_WeaponFlag.Show ();
			break;
		case CurrentType.clothes:
                if (handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID] == 0)
                {
                    m_NoBuy.Show();
                    m_CanUpgrade.Hide();
                    M_FullLevel.Hide();
                    m_NoBuy.SetInfo(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID, this);
                }
                else if (handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID]
                    < ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID].MaxLevel)
                {
                    m_NoBuy.Hide();
                    m_CanUpgrade.Show();
                    M_FullLevel.Hide();
                    m_CanUpgrade.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID, m_CurrentType, this, m_Tips);
                }
                else
                {
                    m_NoBuy.Hide();
                    m_CanUpgrade.Hide();
                    M_FullLevel.Show();
                    M_FullLevel.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].clothesID, m_CurrentType, m_Tips);
                }

			// The gear flag is reparented under the selected button. SetParent keeps world
			// placement by default, so scale and local position are reset afterwards to sit 82.2
			// units above the button's pivot. SetAsFirstSibling puts it first among the button's
			// children so the button's other graphics draw over it.
			m_EquipmentFlag.Show ();
			m_WeaponFlag.Hide ();
			m_EquipmentFlag.transform.SetParent(m_Clothes.transform);
			m_EquipmentFlag.transform.localScale = Vector3.one;
			m_EquipmentFlag.transform.localPosition = new Vector3(0,82.2f,0);
			m_EquipmentFlag.transform.SetAsFirstSibling();
			break;
		case CurrentType.hat:
			if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID] == 0)
			{
				m_NoBuy.Show ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Hide ();
				m_NoBuy.SetInfo(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID, this);
			}
			else if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID] 
				< ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID].MaxLevel)
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Show ();
				M_FullLevel.Hide ();
				m_CanUpgrade.SetID (ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID, m_CurrentType, this, m_Tips);
			}
			else
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Show ();
				M_FullLevel.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].hatID, m_CurrentType, m_Tips);
			}		
			m_EquipmentFlag.Show ();
			m_WeaponFlag.Hide ();
			m_EquipmentFlag.transform.SetParent(m_Hat.transform);
			m_EquipmentFlag.transform.localScale = Vector3.one;
			m_EquipmentFlag.transform.localPosition = new Vector3(0,82.2f,0);
			m_EquipmentFlag.transform.SetAsFirstSibling();
			break;
		case CurrentType.trousers:
			if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID] == 0)
			{
				m_NoBuy.Show ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Hide ();
				m_NoBuy.SetInfo(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID, this);
			}
			else if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID] 
				< ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID].MaxLevel)
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Show ();
				M_FullLevel.Hide ();
				m_CanUpgrade.SetID (ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID, m_CurrentType, this, m_Tips);
			}
			else
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Show ();
				M_FullLevel.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].trousersID, m_CurrentType, m_Tips);
			}	
			m_EquipmentFlag.Show ();
			m_WeaponFlag.Hide ();
			m_EquipmentFlag.transform.SetParent(m_Trousers.transform);
			m_EquipmentFlag.transform.localScale = Vector3.one;
			m_EquipmentFlag.transform.localPosition = new Vector3(0,82.2f,0);
			m_EquipmentFlag.transform.SetAsFirstSibling();
			break;
		case CurrentType.shoes:
			if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID] == 0)
			{
				m_NoBuy.Show ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Hide ();
				m_NoBuy.SetInfo(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID, this);
			}
			else if(handle.RoleEquipmentLevelDic[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID] 
				< ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID].MaxLevel)
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Show ();
				M_FullLevel.Hide ();
				m_CanUpgrade.SetID (ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID, m_CurrentType, this, m_Tips);
			}
			else
			{
				m_NoBuy.Hide ();
				m_CanUpgrade.Hide ();
				M_FullLevel.Show ();
				M_FullLevel.SetID(ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].shoesID, m_CurrentType, m_Tips);
			}	
			m_EquipmentFlag.Show ();
			m_WeaponFlag.Hide ();
			m_EquipmentFlag.transform.SetParent(m_Shoes.transform);
			m_EquipmentFlag.transform.localScale = Vector3.one;
			m_EquipmentFlag.transform.localPosition = new Vector3(0,82.2f,0);
			m_EquipmentFlag.transform.SetAsFirstSibling();
			break;
		}

		// The weapon icon is reloaded on every refresh, whatever the slot, so a role switch also
		// updates it.
		m_Weapon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].weaponId)));
	}

	/// <summary>
	/// Forwards to NoBuy so the play button hidden when the preview started is shown again.
	/// </summary>
	public void NoBuyPanelMovieEnd()
	{
		m_NoBuy.MovieEnd ();
	}

	/// <summary>
	/// Reacts by purchase type. Type 13, the order placed by CanUpgrade's full-level button, maxes
	/// the current item, plays the level-up effect, adds the payment price to TDAmount and saves.
	/// The other listed types only refresh, some after first refreshing the role model. Unlisted
	/// types are ignored.
	/// </summary>
	public void onPurchaseSuccessed(int type)
	{
		Dictionary<int, int> effectDic = new Dictionary<int, int>();

		RoleDataHandle handle = DataCenter.Instance.RoleDataHandle;
		PlayerData pData = DataCenter.Instance.PlayerData;
		switch (type)
		{
		case 13:
			// CanUpgrade.FullLevel raises the level and refreshes this panel, which swaps to the
			// FullLevel view, so M_FullLevel.Icon below is the visible icon.
			m_CanUpgrade.FullLevel();
            EffectItem e = MonoSingleton<EffectManager>.Instance.PlayEffect(M_FullLevel.Icon.transform, "equip_levelup_FX", false, true);
            levelEff.Add(e);

            Renderer[] r = e.gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < r.Length; i++)
            {
                // Raises each renderer's sorting order by the equipment panel's pSortingOrder plus
                // 1 so the effect draws above the panel. A renderer at 2 on a panel at 100 ends at
                // 103.
                r[i].sortingOrder += GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>().pSortingOrder + 1;
            }
            e.transform.localScale = new Vector3(1, 1, 1);
            e.transform.localRotation = Quaternion.identity;

            // Needs type 13 to be a key of PaymentData.dataMap. The price is added before the save
            // so the total persists.
            DataCenter.Instance.PlayerData.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;

            DataCenter.Instance.PlayerData.SaveConfigData();
            break;
		case 11:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
			m_ShowAndSelectRole.RoleRefresh (m_OnShowRoleID);
			UIRefresh ();
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 14:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
			UIRefresh ();
			break;
		case 12:
			m_ShowAndSelectRole.RefreshOnShowRole(m_OnShowRoleID);
			UIRefresh ();
			break;
		case 9:
			UIRefresh ();
			break;
		}
	}

	/// <summary>
	/// A failed purchase leaves the panel unchanged.
	/// </summary>
	public void onPurchaseFailed()
	{
		
	}

	#region NoBuyPanel
	/// <summary>
	/// Sub-view for an item at level 0. It shows the item's texts and icon, a buy button ordering
	/// by role id, two gift buttons and a skill preview button. While shown it registers for
	/// purchase notices itself so it can swap the gift buttons' art.
	/// </summary>
	private class NoBuy : UIButton, IPurchase
	{
		private int m_ID;

		private UIText m_Des1;

		private UIText m_Des2;

		private UIImage m_Icon;

		private UIText m_Name;

		private UIText m_SkillName;

		/// <summary>
		/// Set by SetInfo. The buy and preview handlers use it without a check, so SetInfo must run
		/// before those buttons are clicked. The gift handler checks it.
		/// </summary>
		private TDEquipmentPanel ep;

		private UIRawImage m_RawImg;
		private Animator m_CharaAni;

		private UIButton m_PlayMovie;
		private UIButton m_GiftBtn2;
		private UIButton m_GiftBtn3;

		private UIText m_BuyBtnText;

		private UIText m_WeaponName;
		private UIImage m_MovieIcon;



		protected override void OnCreate ()
		{
			base.OnCreate ();

			m_PlayMovie = this.GetElement<UIButton>("Movie");
			m_PlayMovie.OnBindEventClick(OnBtnPlayMovieClick);
			this.GetElement<UIButton> ("Buy").OnBindEventClick (OnBtnBuyClick);
			m_Des1 = this.GetElement<UIText> ("Des1");
			m_Des2 = this.GetElement<UIText> ("Des2");
			m_Icon = this.GetElement<UIImage> ("Icon");
			m_Name = this.GetElement<UIText> ("Name");
			m_SkillName = this.GetElement<UIText> ("SkillName");
			m_RawImg = this.GetElement<UIRawImage> ("RawImage");

			m_GiftBtn2 = this.GetElement<UIButton> ("BtnBottomGift2");
			m_GiftBtn2.OnBindEventClick (OnBtnGiftClick);
			m_GiftBtn3 = this.GetElement<UIButton> ("BtnBottomGift3");
			m_GiftBtn3.OnBindEventClick (OnBtnGiftClick);

            m_BuyBtnText = this.GetElement<UIText>("Buy/Text");

            m_WeaponName = this.GetElement<UIText>("WeaponName");
            m_MovieIcon = this.GetElement<UIImage>("Movie/play");
		}
		/// <summary>
		/// The buy label is one of three texts chosen by Buy_Function: 1, 2, or any other value.
		/// The gift buttons show alternate art depending on whether all weapons, or all roles, are
		/// unlocked.
		/// </summary>
		protected override void OnShow ()
		{
			base.OnShow ();

            if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
            {
                m_BuyBtnText.SetText("10元立即领取");
            }
            else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
            {
                m_BuyBtnText.SetText("10元立即选购");
            }
            else
            {
                m_BuyBtnText.SetText("10元立即购买");
            }

            PurchaseManager.Instance.RegisterNotify(this);
            // The raw image starts hidden and the play button visible each time the view opens.
            m_RawImg.gameObject.SetActive(false);
            m_PlayMovie.Show();

            if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
            {
                m_GiftBtn2.GetElement<UIImage>("cao").Show();
                m_GiftBtn2.GetElement<UIImage>("weapon").Hide();
            }
            else
            {
                m_GiftBtn2.GetElement<UIImage>("cao").Hide();
                m_GiftBtn2.GetElement<UIImage>("weapon").Show();
            }

            if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
            {
                m_GiftBtn3.GetElement<UIImage>("diamond").Show();
                m_GiftBtn3.GetElement<UIImage>("role").Hide();
            }
            else
            {
                m_GiftBtn3.GetElement<UIImage>("diamond").Hide();
                m_GiftBtn3.GetElement<UIImage>("role").Show();
            }
        }

		/// <summary>
		/// Stops purchase notices and any coroutines started on this component.
		/// </summary>
		protected override void OnHide ()
		{
            PurchaseManager.Instance.UnRegisterNotify(this);
            StopAllCoroutines();
		}

		/// <summary>
		/// Hides the clicked play button. The panel's NoBuyPanelMovieEnd brings it back through
		/// MovieEnd.
		/// </summary>
		private void OnBtnPlayMovieClick(GameObject go)
		{
			go.gameObject.SetActive (false);

			TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
            if (skillShowPanel != null)
            {
                skillShowPanel.Show();
                skillShowPanel.UIShow(ep.OnShowRoleID);
            }
        }

        /// <summary>
        /// Chooses the order from the button's name and the unlock state. The early returns mean
        /// one click places exactly one order and logs one analytics event. Renaming either button
        /// object stops it from matching.
        /// </summary>
        private void OnBtnGiftClick(GameObject go)
        {
            AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
            if (ep!=null)
            {
                if (go.name.Equals("BtnBottomGift2"))
                {

                    if (DataCenter.Instance.RoleDataHandle.IsAllWeaponUnlock())
                    {
                        UICommunicator.instance.PayOrder(10, 6, null, null);
                        Umeng.Analytics.Event("equipment_panel_nobuy_lingcao");
                        return;
                    }

                    UICommunicator.instance.PayOrder(33, 12, null, null);

                    Umeng.Analytics.Event("equipment_panel_nobuy_weapon");
                }
                else if (go.name.Equals("BtnBottomGift3"))
                {
                    if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock())
                    {
                        UICommunicator.instance.PayOrder(3, 5, null, null);
                        Umeng.Analytics.Event("equipment_panel_nobuy_yuanbao");
                        return;
                    }

                    UICommunicator.instance.PayOrder(34, 9, null, null);

                    Umeng.Analytics.Event("equipment_panel_nobuy_role");
                }
            }
        }

		/// <summary>
		/// Orders using the displayed role id read through ep, so ep must already be set.
		/// </summary>
		private void OnBtnBuyClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			Umeng.Analytics.Event("equipment_panel_nobuy_buy");
			UICommunicator.instance.PayOrder(ep.OnShowRoleID);
		}

		public void MovieEnd()
		{
			m_PlayMovie.Show ();
		}

		/// <summary>
		/// Every text comes from the TDEquipmentData entry for id, which must exist. The name line
		/// uses a format that includes the item name when OSneeds_Function returns 1, and a fixed
		/// text otherwise. The preview icon is loaded from "Image/TDIcons/icon_{id}".
		/// </summary>
		public void SetInfo(int id, TDEquipmentPanel ep)
		{
			m_ID = id;
			this.ep = ep;
			m_Des1.SetText (ConfigDataT<TDEquipmentData>.dataMap[m_ID].Des1);
			m_Des2.SetText (ConfigDataT<TDEquipmentData>.dataMap[m_ID].Des2);
			m_Name.SetText (ConfigDataT<TDEquipmentData>.dataMap[m_ID].Name);
			m_SkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap[m_ID].SkillName);
			m_Icon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder(String.Format("Image/TDIcons/{0}", m_ID)));

            if (SingletonNoMono<SystemCaller>.Instance.OSneeds_Function() == 1)
            {
                m_WeaponName.SetText(string.Format("解锁{0}", ConfigDataT<TDEquipmentData>.dataMap[m_ID].Name));
            }
            else
            {
                m_WeaponName.SetText("绝世神器");
            }
            m_MovieIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/icon_{0}", m_ID)));
        }

        /// <summary>
        /// Applies the same art swap as OnShow when purchase type 12 or 9 arrives while the view is
        /// open, without waiting for the next show.
        /// </summary>
        public void onPurchaseSuccessed(int type)
        {

            if (type == 12)
            {
                m_GiftBtn2.GetElement<UIImage>("cao").Show();
                m_GiftBtn2.GetElement<UIImage>("weapon").Hide();
			}

			if (type == 9)
            {
                m_GiftBtn3.GetElement<UIImage>("diamond").Show();
                m_GiftBtn3.GetElement<UIImage>("role").Hide();
			}
        }

        public void onPurchaseFailed()
        {
        }
    }
	#endregion

	#region CanUpgrade
	/// <summary>
	/// Sub-view for an item above level 0 and below MaxLevel. It shows the current attribute and
	/// the next level's value, up to four cost rows, an upgrade button that spends props, and a
	/// button that buys straight to full level.
	/// </summary>
	private class CanUpgrade : UIButton
	{
		private int m_ID;

		private CurrentType m_type;

		private TDEquipmentPanel ep;

		private UIImage m_Icon;

		private UIButton m_SkillIcon;

		private UIText m_Name;

		private UIText m_SkillName;

		private UIText m_Level;

		private UIText m_Des;

		private UIText m_DesValue;

		/// <summary>
		/// Four fixed rows, bound in OnCreate to children UpgradeCost/Item0 to Item3.
		/// </summary>
		private UpgradeCostItem[] m_UpgradeCostItem = new UpgradeCostItem[4];

		private UIButton m_GiftBtn;
        private UIButton m_UpgradeBtn;

        public UIButton UpgradeBtn
        {
            get
            {
                return m_UpgradeBtn;
            }
        }

        /// <summary>
        /// Level-up effects and delayed popups created by this view. OnDisable destroys whatever is
        /// still in both lists.
        /// </summary>
        private List<EffectItem> levelEff = new List<EffectItem>();
        private List<Transform> EquipmentLvUpEff = new List<Transform>();

        protected override void OnCreate ()
		{
			base.OnCreate ();

			m_Icon =  this.GetElement<UIImage>("Icon");
			m_SkillIcon = this.GetElement<UIButton>("SkillIcon");
			m_Name = this.GetElement<UIText>("Name");
			m_SkillName = this.GetElement<UIText>("SkillName");
			m_Level = this.GetElement<UIText>("Level");
			m_Des = this.GetElement<UIText>("Des");
			m_DesValue = this.GetElement<UIText>("Des/Value");
			m_UpgradeBtn = this.GetElement<UIButton>("BtnUpgrade");
			m_UpgradeBtn.OnBindEventClick(OnBtnUpgradeClick);
			this.GetElement<UIButton>("BtnFullLevel").OnBindEventClick(OnBtnFullLevelClick);
			m_SkillIcon.OnBindEventClick(OnBtnSkillIconClick);
			m_GiftBtn = this.GetElement<UIButton>("GiftBtn");
			m_GiftBtn.OnBindEventClick(OnBtnSkillIconClick);

			for(int i = 0; i < 4; i++)
			{
				UpgradeCostItem temp = transform.Find(string.Format("UpgradeCost/Item{0}",i)).gameObject.AddComponent<UpgradeCostItem>();
				temp.Create();
				m_UpgradeCostItem[i] = temp;
			}
		}

		/// <summary>
		/// curId is the attribute row for the current level. nextId is the following row, or curId
		/// again once level plus one would pass MaxLevel. If EquipmentIdWithLevel gives 57 at level
		/// 3 of 5, the next column reads row 58; at level 5 it reads 57 again.
		/// </summary>
		private void UIRefresh()
		{
			RoleDataHandle rd = DataCenter.Instance.RoleDataHandle;
           
			int level = rd.RoleEquipmentLevelDic[m_ID];
            int maxLevel = ConfigDataT<TDEquipmentData>.dataMap[m_ID].MaxLevel;
            int curId = rd.EquipmentIdWithLevel(m_ID);
            int nextId = ((level + 1) > maxLevel) ? curId : (curId + 1);

			m_Icon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/{0}", m_ID)));
			m_SkillIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (String.Format ("Image/TDIcons/{0}", ConfigDataT<TDEquipmentData>.dataMap [m_ID].SkillID - 1)));
			m_Name.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_ID].Name);
			m_SkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_ID].SkillName);
			m_Level.SetText (string.Format ("({0}级)", level));
			switch (m_type)
			{
			case CurrentType.weapon:
				// CD is scaled by 100 for display, so a CD of 0.25 reads as 25 in the current text
				// and 25% in the next column.
				m_Des.SetText (string.Format ("技能冷却时间-{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [curId].CD * 100));
				m_DesValue.SetText (string.Format ("{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [nextId].CD * 100));
				m_SkillIcon.Show ();
				break;
			case CurrentType.clothes:
				m_Des.SetText (string.Format ("护盾时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].HurtDecrease));
				m_DesValue.SetText (string.Format ("{0}", ConfigDataT<TDEquipmentAttr>.dataMap [nextId].HurtDecrease));
				m_SkillIcon.Hide ();
				break;
			case CurrentType.hat:
				m_Des.SetText (string.Format ("得分增加{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [curId].ScorePlus*100));
				m_DesValue.SetText (string.Format ("{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [nextId].ScorePlus*100));
				m_SkillIcon.Hide ();
				break;
			case CurrentType.trousers:
				m_Des.SetText (string.Format ("磁铁时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].MagnetPlus));
				m_DesValue.SetText (ConfigDataT<TDEquipmentAttr>.dataMap [nextId].MagnetPlus.ToString());
				m_SkillIcon.Hide ();
				break;
			case CurrentType.shoes:
				m_Des.SetText (string.Format ("冲刺时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].FlyPlus));
				m_DesValue.SetText (ConfigDataT<TDEquipmentAttr>.dataMap [nextId].FlyPlus.ToString());
				m_SkillIcon.Hide ();
				break;
			}
			// Cost entries fill the four rows in the order UpgradeCost enumerates them. A fifth or
			// later entry is written onto the upgrade button's Value and Type instead, so with six
			// entries the last one enumerated is the one shown there.
			int i = 0;
			foreach (KeyValuePair<int, int> kv in ConfigDataT<TDEquipmentAttr>.dataMap [curId].UpgradeCost)
			{
				if (i < this.m_UpgradeCostItem.Length)
				{
					m_UpgradeCostItem [i].SetInfo (kv.Key, kv.Value);
				}
				else
				{
					this.GetElement<UIText> ("BtnUpgrade/Value").SetText (kv.Value.ToString ());
					this.GetElement<UIImage> ("BtnUpgrade/Type").SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/{0}", kv.Key)));
				}
				i++;
			}

			// The weapon slot shows its skill icon, and the other slots show the gift button in
			// its place.
			if (m_type == CurrentType.weapon)
			{
				m_SkillIcon.gameObject.SetActive (true);
				m_GiftBtn.gameObject.SetActive (false);
			}
			else
			{
				m_SkillIcon.gameObject.SetActive (false);
				m_GiftBtn.gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// IsUpgrade both checks and deducts the cost, so the level rises only when it returns
		/// true. Both refreshes follow because reaching MaxLevel makes the panel swap this view for
		/// FullLevel. The guide arrow is hidden whether or not the upgrade succeeded.
		/// </summary>
		private void OnBtnUpgradeClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			Umeng.Analytics.Event("equipment_panel_canupgrade_upgrade");
			RoleDataHandle rd = DataCenter.Instance.RoleDataHandle;
            if (IsUpgrade())
            {
                rd.AddEquipmentLevel(m_ID, 1);
                DataCenter.Instance.RoleDataHandle = rd;
                UIRefresh();
                ep.UIRefresh();

                EffectItem e = MonoSingleton<EffectManager>.Instance.PlayEffect(m_Icon.transform, "equip_levelup_FX", false, true);
                levelEff.Add(e);

                Renderer[] r = e.gameObject.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < r.Length; i++)
                {
                    // Same sorting lift as the panel's type 13 effect, using the stored panel
                    // reference.
                    r[i].sortingOrder += ep.pSortingOrder + 1;
                }
                e.transform.localScale = new Vector3(1, 1, 1);
                e.transform.localRotation = Quaternion.identity;

                // After one second a popup is spawned under the panel. curId is re-read inside the
                // callback so the popup shows the attribute for the raised level.
                DelayTask.Wait(1f, () =>
                {
                    Transform t = SpawnManager.Instance.SpawnUI("EquipmentLvUpEff", 1);
                    int curId = rd.EquipmentIdWithLevel(m_ID);
                    if (t != null)
                    {
                        EquipmentLvUpEff.Add(t);

                        t.SetParent(ep.transform);
                        t.localPosition = Vector3.zero;
                        t.localScale = Vector3.one;
                        t.localRotation = Quaternion.identity;

                        UITweenerBase[] tweeners = t.GetComponentsInChildren<UITweenerBase>();
                        // Each tween is restarted from its beginning, and the popup lives for the
                        // longest delay plus duration among them. Tweens of 0.2+0.5 and 0+0.6 give
                        // 0.7 seconds before it is destroyed and removed from the list.
                        float maxDelayDuartion = 0;
                        for (int i = 0; i < tweeners.Length; i++)
                        {
                            if((tweeners[i].delay + tweeners[i].duration) > maxDelayDuartion)
                            {
                                maxDelayDuartion = tweeners[i].delay + tweeners[i].duration;
                            }
                            tweeners[i].ResetToBeginning();
                            tweeners[i].PlayForward();
                        }

                        t.Find("Name").GetComponent<Text>().text = String.Format("{0}等级+1", ConfigDataT<TDEquipmentData>.dataMap[m_ID].Name);
                        switch (m_type)
                        {
                            case CurrentType.weapon:
                                t.Find("Attribute").GetComponent<Text>().text = string.Format("技能冷却时间-{0}%", ConfigDataT<TDEquipmentAttr>.dataMap[curId].CD * 100);
                                break;
                            case CurrentType.clothes:
                                t.Find("Attribute").GetComponent<Text>().text = string.Format("护盾时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap[curId].HurtDecrease);
                                break;
                            case CurrentType.hat:
                                t.Find("Attribute").GetComponent<Text>().text = string.Format("得分增加{0}%", ConfigDataT<TDEquipmentAttr>.dataMap[curId].ScorePlus * 100);
                                break;
                            case CurrentType.trousers:
                                t.Find("Attribute").GetComponent<Text>().text = string.Format("磁铁时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap[curId].MagnetPlus);
                                break;
                            case CurrentType.shoes:
                                t.Find("Attribute").GetComponent<Text>().text = string.Format("冲刺时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap[curId].FlyPlus);
                                break;
                        }

                        DelayTask.Wait(maxDelayDuartion, () =>
                        {
                            Destroy(t.gameObject);
                            EquipmentLvUpEff.Remove(t);
                        });
                    }
                }
                );
            }
            ep.GuideArrow.Hide();
        }

		/// <summary>
		/// Works in two passes over the same cost table. The first stops at the first prop the
		/// player lacks and offers a gift: gift 6 when the missing prop is owngold, gift 28
		/// otherwise. The second runs only if every cost passed, so props are never partly spent.
		/// </summary>
		private bool IsUpgrade()
		{
			RoleDataHandle rd = DataCenter.Instance.RoleDataHandle;
			PlayerData pd = DataCenter.Instance.PlayerData;
			int id = rd.EquipmentIdWithLevel (m_ID);
			foreach (KeyValuePair<int, int> kv in ConfigDataT<TDEquipmentAttr>.dataMap[id].UpgradeCost)
			{
				if (!pd.CheckPropEnough (kv.Key, kv.Value))
				{
                    if (kv.Key != (int)EnumDataDef.TDPropDataName.owngold)
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "道具不足", () =>
                        {
                            TDGiftPanelData data = new TDGiftPanelData(28);
                            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                            if (giftPanel != null)
                            {
                                giftPanel.Show();
                            }
                        });
                    }
                    else
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "玉币不足", () =>
                        {
                            TDGiftPanelData data = new TDGiftPanelData(6);
                            TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                            if (giftPanel != null)
                            {
                                giftPanel.Show();
                            }
                        });
                    }
					return false;
				}
			}
			foreach (KeyValuePair<int, int> kv in ConfigDataT<TDEquipmentAttr>.dataMap[id].UpgradeCost)
			{
				pd.MinusProp (kv.Key, kv.Value);
			}
			return true;
		}

		/// <summary>
		/// Orders item 13. Its success comes back through the panel's onPurchaseSuccessed, which
		/// calls FullLevel on this view.
		/// </summary>
		private void OnBtnFullLevelClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			PurchaseManager.Instance.OrderItem(13, null, SingletonNoMono<SystemCaller>.Instance.setOrderShow());
			Umeng.Analytics.Event("equipment_panel_canupgrade_fulllevel");
		}

		/// <summary>
		/// Passes MaxLevel as the amount to AddEquipmentLevel. The panel's UIRefresh treats any
		/// level at or above MaxLevel as full, so the result lands on the FullLevel view.
		/// </summary>
		public void FullLevel()
		{
			RoleDataHandle rd = DataCenter.Instance.RoleDataHandle;
			rd.AddEquipmentLevel (m_ID, ConfigDataT<TDEquipmentData>.dataMap[m_ID].MaxLevel);
			DataCenter.Instance.RoleDataHandle = rd;
			UIRefresh ();
			ep.UIRefresh ();
		}

		/// <summary>
		/// One handler for the skill icon and the gift button, told apart by object name. A renamed
		/// button does nothing.
		/// </summary>
		private void OnBtnSkillIconClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			if(go.name.Equals("SkillIcon"))
			{
				TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
				if (skillShowPanel != null && skillShowPanel != null)
				{
					skillShowPanel.Show ();
					skillShowPanel.UIShow(ep.OnShowRoleID);
				}
			}
			else if(go.name.Equals("GiftBtn"))
			{
				Umeng.Analytics.Event("equipment_panel_canupgrade_wulinhui");
				TDGiftPanelData data = new TDGiftPanelData(27);
				TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
				if(giftPanel!=null)
				{
					giftPanel.Show();
				}
			}
		}

		/// <summary>
		/// Stores the item, slot and panel reference, then refreshes. It must run before any button
		/// here that uses ep is clicked.
		/// </summary>
		public void SetID (int id, CurrentType type, TDEquipmentPanel ep, Tips tip)
		{
			m_ID = id;
			m_type = type;
			this.ep = ep;
			UIRefresh ();
		}

        /// <summary>
        /// Clears up effects and popups still alive when this view is hidden, for example when an
        /// upgrade reaches MaxLevel and the panel shows FullLevel instead. The lists are cleared
        /// only after both loops.
        /// </summary>
        private void OnDisable()
        {
            for (int i = 0; i < levelEff.Count; i++)
            {
                Destroy(levelEff[i].gameObject);
            }

            for (int i = 0; i < EquipmentLvUpEff.Count; i++)
            {
                Destroy(EquipmentLvUpEff[i].gameObject);
            }
            levelEff.Clear();
            EquipmentLvUpEff.Clear();
        }
    }
	#endregion

	#region FullLevel
	/// <summary>
	/// Sub-view for an item at MaxLevel. It shows only the current attribute, with the skill icon
	/// for the weapon or a gift button for the other slots. The panel uses its Icon as the anchor
	/// for the type 13 effect.
	/// </summary>
	private class FullLevel : UIButton
	{
		private UIImage m_Icon;
		
		private UIText m_Name;
		
		private UIText m_Des;

		private Tips m_Tip;

        private UIButton m_SkillIcon;

		private CurrentType m_type;

		private UIButton m_GiftBtn;

        private UIText m_SkillName;

        private UIText m_BuyBtnText;

		public UIImage Icon
		{
			get
			{
				return m_Icon;
			}
		}

		/// <summary>
		/// The purchase label is chosen once here, using the same three Buy_Function cases as
		/// NoBuy, rather than on every show.
		/// </summary>
		protected override void OnCreate ()
		{
			base.OnCreate ();

			m_Icon = this.GetElement<UIImage>("Icon");
			m_Name = this.GetElement<UIText>("Name");
			m_Des = this.GetElement<UIText>("Des");
            // The gift button shares the skill icon's handler, which matches it by the name
            // "Gift".
            m_GiftBtn = this.GetElement<UIButton>("Gift");
            m_GiftBtn.OnBindEventClick(OnBtnSkillIconClick);
            this.GetElement<UIButton>("GiftPanel/buy").OnBindEventClick(OnGiftPanelClick);
			m_SkillIcon = this.GetElement<UIButton> ("SkillIcon");
			m_SkillIcon.OnBindEventClick (OnBtnSkillIconClick);
            m_SkillName = this.GetElement<UIText>("SkillName");
            m_BuyBtnText = this.GetElement<UIText>("GiftPanel/buy/des");

            if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
            {
                m_BuyBtnText.SetText("立即领取");
            }
            else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
            {
                m_BuyBtnText.SetText("立即选购");
            }
            else
            {
                m_BuyBtnText.SetText("立即购买");
            }
        }

        /// <summary>
        /// Opens the shared tips view in gift mode. m_Tip is only set once SetID has run.
        /// </summary>
        private void OnBtnGiftClick(GameObject go)
        {
            AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			m_Tip.UIRefresh(false, 0);
		}
		/// <summary>
		/// The order is placed only when the equipment page can be obtained from the current game
		/// state.
		/// </summary>
		private void OnGiftPanelClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			Umeng.Analytics.Event("equipment_panel_fulllevel_wulinmeng");
			TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>();
            if (equipmentPanel != null)
            {
                UICommunicator.instance.PayOrder(29, 20, null, null);
            }
		}

		/// <summary>
		/// Reads the role id from the equipment page looked up through the game state, rather than
		/// from a stored reference.
		/// </summary>
		private void OnBtnSkillIconClick(GameObject go)
		{
			TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>();
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			if (go.name.Equals("SkillIcon"))
			{
				TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
				if (skillShowPanel != null && skillShowPanel != null)
				{
					skillShowPanel.Show ();
					skillShowPanel.UIShow(equipmentPanel.OnShowRoleID);
				}
			}
			else if (go.name.Equals("Gift"))
			{
				TDGiftPanelData data = new TDGiftPanelData(27);
				TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
				if (giftPanel != null)
				{
					giftPanel.Show ();
				}
			}
		}

		/// <summary>
		/// No next-level value is shown because the item is maxed. The attribute row comes from the
		/// current level's id, and the skill icon or gift button is switched on per slot in the
		/// same way as CanUpgrade.
		/// </summary>
		public void SetID (int id, CurrentType type, Tips tip)
		{
			RoleDataHandle rd = DataCenter.Instance.RoleDataHandle;
			m_type = type;
			int curId = rd.EquipmentIdWithLevel(id);
			
			m_Icon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (String.Format ("Image/TDIcons/{0}", id)));
			m_Name.SetText (ConfigDataT<TDEquipmentData>.dataMap [id].Name);
            m_SkillIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder (String.Format ("Image/TDIcons/{0}", ConfigDataT<TDEquipmentData>.dataMap [id].SkillID - 1)));
            m_SkillName.SetText(ConfigDataT<TDEquipmentData>.dataMap[id].SkillName);
            switch (type)
			{
			case CurrentType.weapon:
				m_Des.SetText (string.Format ("技能冷却时间-{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [curId].CD * 100));
				m_SkillIcon.gameObject.SetActive (true);
				m_GiftBtn.gameObject.SetActive (false);
				break;
			case CurrentType.clothes:
				m_Des.SetText (string.Format ("护盾时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].HurtDecrease));
				m_SkillIcon.gameObject.SetActive (false);
				m_GiftBtn.gameObject.SetActive (true);
				break;
			case CurrentType.hat:
				m_Des.SetText (string.Format ("得分增加{0}%", ConfigDataT<TDEquipmentAttr>.dataMap [curId].ScorePlus*100));
				m_SkillIcon.gameObject.SetActive (false);
				m_GiftBtn.gameObject.SetActive (true);
				break;
			case CurrentType.trousers:
				m_Des.SetText (string.Format ("磁铁时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].MagnetPlus));
				m_SkillIcon.gameObject.SetActive (false);
				m_GiftBtn.gameObject.SetActive (true);
				break;
			case CurrentType.shoes:
				m_Des.SetText (string.Format ("冲刺时间增加{0}秒", ConfigDataT<TDEquipmentAttr>.dataMap [curId].FlyPlus));
				m_SkillIcon.gameObject.SetActive (false);
				m_GiftBtn.gameObject.SetActive (true);
				break;
			}
			m_Tip = tip;
		}
	}
	#endregion

	#region Tips
	/// <summary>
	/// Pop-up with two modes. Skill mode shows an item's name, icon, skill and descriptions with a
	/// preview button. Gift mode shows the description of shop entry 27 with a buy button.
	/// </summary>
	private class Tips : UIButton
	{
		private Transform m_SkillPanel;
		
		private Transform m_GiftPanel;
		
		private UIText m_Name;
		
		private UIImage m_SkillIcon;
		
		private UIText m_SkillName;
		
		private UIText m_SkillDes1;
		
		private UIText m_SkillDes2;

		private UIButton m_SkillMoviePlay;
		
		private UIText m_GiftDes;

		private UIButton m_BtnClose;
		
		private UIRawImage m_RawImg;
		private Animator m_CharaAni;

		private int m_ID;
		
		protected override void OnCreate ()
		{
			base.OnCreate ();
			
			m_SkillPanel = this.transform.Find ("SkillPanel");
			m_GiftPanel = this.transform.Find ("GiftPanel");
			m_Name =  this.GetElement<UIText>("SkillPanel/Name");
			m_SkillIcon = this.GetElement<UIImage>("SkillPanel/Icon");
			m_SkillName = this.GetElement<UIText>("SkillPanel/SkillName");
			m_SkillDes1 = this.GetElement<UIText>("SkillPanel/Des1");
			m_SkillDes2 = this.GetElement<UIText>("SkillPanel/Des2");
			m_SkillMoviePlay = this.GetElement<UIButton>("SkillPanel/Movie");
			m_GiftDes = this.GetElement<UIText>("GiftPanel/Des");
			m_RawImg = GetElement<UIRawImage>("SkillPanel/RawImage");
			this.GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
			m_SkillMoviePlay.OnBindEventClick(OnBtnPlayMovieClick);
			this.GetElement<UIButton>("GiftPanel/BtnBuy").OnBindEventClick(BuyGift);
		}

		protected override void OnHide()
		{
			base.StopAllCoroutines ();
		}

		/// <summary>
		/// Shows itself before filling in. In skill mode the id must be a key of
		/// TDEquipmentData.dataMap and the preview button is reset to visible. In gift mode the id
		/// is stored but not read.
		/// </summary>
		public void UIRefresh(bool isShowSkillPanel, int id)
		{
			Show();
			m_ID = id;

			if (isShowSkillPanel)
			{
				m_SkillPanel.gameObject.SetActive (true);
				m_GiftPanel.gameObject.SetActive (false);
				m_RawImg.gameObject.SetActive (false);
				m_SkillMoviePlay.Show();
				m_Name.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_ID].Name);
				m_SkillIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (String.Format ("Image/TDIcons/{0}", m_ID)));
				m_SkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap [m_ID].SkillName);
                m_SkillDes1.SetText(ConfigDataT<TDEquipmentData>.dataMap[m_ID].Des1);
                m_SkillDes2.SetText(ConfigDataT<TDEquipmentData>.dataMap[m_ID].Des2);
            }
			else
			{
				m_SkillPanel.gameObject.SetActive (false);
				m_GiftPanel.gameObject.SetActive (true);
				m_GiftDes.SetText (ConfigDataT<TDShopData>.dataMap[27].des);
			}
		}

		private void OnBtnCloseClick(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
			Hide ();
		}

		/// <summary>
		/// Places order 27, the same shop entry whose description gift mode displays.
		/// </summary>
		private void BuyGift(GameObject go)
		{
			AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true);
            UICommunicator.instance.PayOrder(27, 18, null, null);
		}

		/// <summary>
		/// Hides the clicked preview button and opens the skill preview for the role shown on the
		/// equipment page.
		/// </summary>
		private void OnBtnPlayMovieClick(GameObject go)
		{
			go.gameObject.SetActive (false);
			
			TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDEquipmentPanel>();
			TDSkillShowPanel skillShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel>();
			if (skillShowPanel != null)
			{
				skillShowPanel.Show ();
				skillShowPanel.UIShow(equipmentPanel.OnShowRoleID);
			}
		}
	}
	#endregion

	#region UpgradeCostItem
	/// <summary>
	/// One cost row in CanUpgrade: the prop's icon plus owned over required counts.
	/// </summary>
	private class UpgradeCostItem : UIButton
	{
		private UIImage m_Icon;
		
		private UIText m_Text;
		
		protected override void OnCreate ()
		{
			base.OnCreate ();
			
			m_Icon = this.GetElement<UIImage>("Icon");
			m_Text = this.GetElement<UIText>("Text");
		}

		public void SetInfo(int id, int count)
		{
			m_Icon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (String.Format ("Image/TDIcons/{0}", id)));
			// An owned count equal to or above the required count gets the green tint, anything
			// lower gets red. Owning 3 of 5 shows a red "3" followed by "/5". The prop id must be
			// a key of TDPropDataInfo.
			if (DataCenter.Instance.PlayerData.TDPropDataInfo [id] >= count)
			{
				m_Text.SetText (string.Format ("<color=#32FF00FF>{0}</color>/{1}", DataCenter.Instance.PlayerData.TDPropDataInfo [id], count));
			}
			else
			{
				m_Text.SetText (string.Format ("<color=#FF0005FF>{0}</color>/{1}", DataCenter.Instance.PlayerData.TDPropDataInfo [id], count));
			}
		}
	}
	#endregion

	/// <summary>
	/// weapon must stay first: it is the zero value that m_CurrentType starts with before any
	/// button is pressed.
	/// </summary>
	private enum CurrentType
	{
		weapon,
		clothes,
		hat,
		trousers,
		shoes,
	}
}
