/*
 * Shows a recruit panel for one role and sells it, along with several gift packs.
 * ShowAndSelectRole draws the role into a RawImage. UIRefresh fills in the name, level, HP, skill
 * and weapon-skill details from the config tables and the player's role data. Buttons either start
 * payment orders or spend in-game currency to unlock the role. SetStateData must supply a role ID
 * before OnShow, and OnShow registers the panel with PurchaseManager so that onPurchaseSuccessed
 * gets results until OnHide unregisters it. An unlocked role goes through SendRole, whose reward
 * panel leads back through OnBtnBackClick.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EnumDataDef;
using System;
using AudioType = EnumDataDef.AudioType;

public class TDBuyRolePanel : UIBoxBase, IPurchase
{
    //武将展示
    private ShowAndSelectRole m_ShowAndSelectRole;
    //当前展示武将
    private int m_OnShowRoleID;

    private UIButton m_BtnBack;
    private UIButton m_BtnLeftTopGift;
    private UIButton m_BtnRightTopGift1;
    private UIButton m_BtnRightTopGift2;
    private UIButton m_BtnRightMiddle;
    private UIButton m_BtnLeftBottomGift;
    private UIButton m_BtnRightBottomGift;
    private UIButton m_BtnFullLevel;
    private UIImage m_Title;
    private UIText m_BtnBuyRoleText;
    private UIText m_BtnBuyGiftText;
    /// <summary>
    /// m_TitleImg1 is set on every UIRefresh; m_TitleImg2 replaces it only after SendRole unlocks a
    /// role.
    /// </summary>
    [SerializeField] private Sprite m_TitleImg1;
    [SerializeField] private Sprite m_TitleImg2;

    private UIImage m_Name;
    private UIText m_Level;
    private UIText m_Hp;
    private UIImage m_SkillIcon;
    private UIText m_SkillName;
    private UIImage m_WeaponSkillIcon;
    private UIText m_WeaponSkillName;
    private Transform m_WeaponSkillEff;

    private Transform m_SkillPanel;
    private Transform m_SkillEff;

    private UIText m_BuyBtnText;

    /// <summary>
    /// Title effect spawned in OnShow and destroyed in OnHide; it stays null when EffectManager
    /// returns nothing.
    /// </summary>
    private EffectItem titleEff;

    /// <summary>
    /// IDs of still-locked roles, rebuilt by each UIRefresh in RoleStateDic enumeration order;
    /// ChangeRole cycles through it.
    /// </summary>
    private List<int> roleIDList = new List<int> ();

    /// <summary>
    /// Panel to return to, set through BackUI and cleared in OnHide; while it is null, going back
    /// opens TDRolePanel instead.
    /// </summary>
    private UIBoxBase m_BackUI;
    /// <summary>
    /// Resolves child elements by path and binds handlers. Many gift buttons share OnBtnClick,
    /// which tells them apart by GameObject name, so renaming one of those children in the prefab
    /// silently disables its purchase.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate ();
        // Kept across hide and show; only created on the first OnCreate.
        if (m_ShowAndSelectRole == null)
        {
            m_ShowAndSelectRole = new ShowAndSelectRole ();
        }
        m_BtnBack = GetElement<UIButton> ("BtnBack");
        m_BtnBack.OnBindEventClick (OnBtnBackClick);

        m_BtnLeftTopGift = GetElement<UIButton>("BtnLeftTopGift");
        m_BtnLeftTopGift.OnBindEventClick(OnBtnClick);

        m_BtnRightTopGift1 = GetElement<UIButton>("BtnRightTopGift1");
        m_BtnRightTopGift1.OnBindEventClick(OnBtnClick);

        m_BtnRightTopGift2 = GetElement<UIButton>("BtnRightTopGift2");
        m_BtnRightTopGift2.OnBindEventClick(OnBtnClick);

        GetElement<UIButton>("BtnBuyRole").OnBindEventClick(OnBtnBuyRoleClick);
        m_BtnRightMiddle = GetElement<UIButton>("BtnMiddleRight");
        m_BtnRightMiddle.OnBindEventClick(OnBtnClick);

        m_BtnLeftBottomGift = GetElement<UIButton>("BtnLeftBottom");
        m_BtnLeftBottomGift.OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("GiftPanel/buy").OnBindEventClick(OnBtnClick);
        m_BtnRightBottomGift = GetElement<UIButton>("BtnRightBottom");
        m_BtnRightBottomGift.OnBindEventClick(OnBtnClick);


        m_Title = GetElement<UIImage> ("BG/title");
        m_BtnBuyRoleText = GetElement<UIText> ("BtnBuyRole/Text");

        m_BtnFullLevel = GetElement<UIButton> ("FullLevel");
        m_BtnFullLevel.OnBindEventClick (OnBtnClick);

        m_Name = GetElement<UIImage> ("roleInfo/name");
        m_Level = GetElement<UIText> ("roleInfo/level");
        m_Hp = GetElement<UIText> ("roleInfo/Hp");
        m_SkillIcon = GetElement<UIImage> ("roleInfo/skillIcon");
        m_SkillName = GetElement<UIText> ("roleInfo/skillName");
        m_WeaponSkillIcon = GetElement<UIImage> ("roleInfo/weaponSkillIcon");
        m_WeaponSkillName = GetElement<UIText> ("roleInfo/weaponSkillName");

        // Each skill icon must have a child named biankuang_FX, because UIRefresh toggles these
        // effects without a null check.
        m_WeaponSkillEff = m_WeaponSkillIcon.transform.Find ("biankuang_FX");
        m_SkillEff = m_SkillIcon.transform.Find ("biankuang_FX");

        GetElement<UIButton> ("roleInfo/skillIcon").OnBindEventClick (ShowSkill);

        m_SkillPanel = transform.Find ("SkillPanel");
        GetElement<UIButton> ("SkillPanel/close").OnBindEventClick (CloseSkillPanel);
        GetElement<UIButton> ("roleInfo/weaponSkillIcon").OnBindEventClick (ShowWeaponSkillPanel);

        m_BuyBtnText = GetElement<UIText> ("GiftPanel/buy/des");

        // Both arrows share ChangeRole, which picks the direction from the clicked object's name.
        GetElement<UIButton> ("BtnLeft").OnBindEventClick (ChangeRole);
        GetElement<UIButton> ("BtnRight").OnBindEventClick (ChangeRole);

    }

    /// <summary>
    /// data must be a boxed int role ID; any other type or null makes the cast throw. This is only
    /// the starting role, and ChangeRole overwrites it.
    /// </summary>
    public override void SetStateData (object data, UIBoxBase prePanel = null)
    {
        base.SetStateData (data, prePanel);
        m_OnShowRoleID = (int)data;
    }

    protected override void OnShow()
    {
        base.OnShow ();
        //1，IOS审核时"立即购买"需更改为"立即领取"，Google Play审核时"立即购买"需更改为"立即选购" 
        if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1) {
            m_BuyBtnText.SetText("立即领取");
        } else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2) {
            m_BuyBtnText.SetText("立即选购");
        } else {
            // Any Buy_Function value other than 1 or 2 falls back to this default label.
            m_BuyBtnText.SetText("立即购买");
        }
        // Paired with UnRegisterNotify in OnHide, so purchase results that arrive while hidden
        // don't reach this panel.
        PurchaseManager.Instance .RegisterNotify (this);
        // Init runs on every show because OnHide releases the display. Later code reads the
        // displayed role back through OnShowRoleID().
        m_ShowAndSelectRole.Init(GetElement<UIRawImage>("RawImage"), 0);
        m_ShowAndSelectRole.RefreshOnShowRole (m_OnShowRoleID);
        // The skill popup always starts closed.
        m_SkillPanel.gameObject.SetActive (false);
        UIRefresh ();
        titleEff = MonoSingleton<EffectManager >.Instance.PlayEffect (transform, "recruit_shop_title_FX", true, true, true);
        if (titleEff != null)
        {
            // Places the effect 542 local units above the panel origin.
            titleEff.transform.localPosition = new Vector3 (0, 542, 0);
        }
    }

    protected override void OnHide()
    {
        base.OnHide ();
        // Callers must call BackUI again for each showing, otherwise going back falls through to
        // TDRolePanel.
        m_BackUI = null;
        m_ShowAndSelectRole.RoleDisplayRelease ();
        PurchaseManager.Instance .UnRegisterNotify (this);
        if (titleEff != null) {
            Destroy(titleEff.gameObject);
        }
    }

    private void CloseSkillPanel(GameObject go) {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        m_SkillPanel.gameObject.SetActive (false);
    }

    /// <summary>
    /// Fills the popup from the displayed role's skillID: the icon path uses the ID directly, and
    /// the name and tips come from TDRoleSkill.
    /// </summary>
    private void ShowSkill(GameObject go) {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        m_SkillPanel.gameObject.SetActive (true);

        GetElement<UIImage> ("SkillPanel/icon").SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format("Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID)));
        GetElement<UIText> ("SkillPanel/name").SetText (ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
        GetElement<UIText> ("SkillPanel/des").SetText (ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].skillID].tips);
    }

    /// <summary>
    /// Weapon skill details go to a separate TDSkillShowPanel, keyed by role ID, not weapon ID.
    /// </summary>
    private void ShowWeaponSkillPanel(GameObject go) {
        TDSkillShowPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSkillShowPanel> ();
        if(panel != null) {
            panel.Show ();
            panel.UIShow (m_ShowAndSelectRole.OnShowRoleID (),null);
        }
    }

    /// <summary>
    /// Picks the currency unit by costType; for example, costType owndiamond with costValue 300
    /// puts 300 plus the diamond unit on the second line. Name and price are read through
    /// m_OnShowRoleID, while costType is read through the display, so the two must name the same
    /// role; OnShow and ChangeRole keep them in step. An unmatched costType leaves the previous
    /// role's label in place.
    /// </summary>
    private void UIRefresh() {
        if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == (int)EnumDataDef.TDPropDataName.owndiamond) {
            m_BtnBuyRoleText.SetText (string.Format ("<size=25>招募{0}</size>\n<size=20>购买仅需{1}元宝</size>",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].name,ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].costValue));
        }else if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == (int)EnumDataDef.TDPropDataName.owngold) {
            m_BtnBuyRoleText.SetText (string.Format ("<size=25>招募{0}</size>\n<size=20>购买仅需{1}玉币</size>",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].name,ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].costValue));
        }else if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == 0) {
            m_BtnBuyRoleText.SetText (string.Format ("<size=25>招募{0}</size>\n<size=20>购买仅需{1}元</size>",ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].name,ConfigDataT<TDRoleData>.dataMap[m_OnShowRoleID].costValue));
        }

        // Resets the title every refresh; SendRole sets the second image only after calling this.
        m_Title.SetSprit (m_TitleImg1);

        // Matches the "buy" branch in OnBtnClick: with every role unlocked, the generic content
        // and order are used, otherwise the role offer.
        if(DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock()) {
            GetElement<UIImage>("GiftPanel/contentRole").Hide();
            GetElement<UIImage>("GiftPanel/content").Show();
        } else {
            GetElement<UIImage>("GiftPanel/content").Hide();
            GetElement<UIImage>("GiftPanel/contentRole").Show();
        }

        RoleDataHandle _data = DataCenter.Instance.RoleDataHandle;

        // Attribute row for the role at its current level; HP comes from TDRoleAttrData under this
        // ID.
        int attrID = _data.BindIdWithLevel(m_ShowAndSelectRole.OnShowRoleID());

        m_Name.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/{0}_name",m_ShowAndSelectRole.OnShowRoleID())));
        // RoleLevelDic must hold the displayed role.
        m_Level.SetText (_data.RoleLevelDic [m_ShowAndSelectRole.OnShowRoleID()].ToString ());
        m_Hp.SetText (ConfigDataT<TDRoleAttrData>.dataMap[attrID].hp.ToString ());


        m_SkillIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format("Image/TDIcons/{0}", ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillID)));
        // Weapon skill icons use an "icon_" prefix, unlike role skill icons.
        m_WeaponSkillIcon.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/TDIcons/icon_{0}", ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillID)));

        // A weapon state of 0 shows the weapon skill as locked: black tint, frame effect off, and
        // the unlock hint appended to the name.
        if (DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic [m_ShowAndSelectRole.OnShowRoleID()] == 0)
        {
            m_WeaponSkillIcon.image.color = Color.black;
            m_WeaponSkillEff.gameObject.SetActive (false);
            m_WeaponSkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillName + "\n购买武器解锁");
        }
        else
        {
            m_WeaponSkillIcon.image.color = Color.white;
            m_WeaponSkillEff.gameObject.SetActive (true);
            m_WeaponSkillName.SetText (ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].weaponId].SkillName);
        }

        // The skill counts as locked while level < skillLockGrade; for example, level 3 with
        // skillLockGrade 5 is locked, and level 5 is unlocked. When BTOffice returns 1, the level
        // hint is left out.
        if (_data.RoleLevelDic [m_ShowAndSelectRole.OnShowRoleID()] < ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillLockGrade)
        {
            if(SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1) {
                m_SkillName.SetText (ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
            } else {
                m_SkillName.SetText (ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillID].name + "\n" + ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillLockGrade.ToString () + "级解锁");
            }
            m_SkillIcon.image.color = Color.black;
            m_SkillEff.gameObject.SetActive (false);
        }
        else
        {
            m_SkillName.SetText (ConfigDataT<TDRoleSkill>.dataMap[ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].skillID].name);
            m_SkillIcon.image.color = Color.white;
            m_SkillEff.gameObject.SetActive (true);
        }

        // Only roles that CheckRoleUnlock reports as locked are kept, so a role drops out of the
        // cycle once SendRole unlocks it.
        roleIDList.Clear ();
        foreach(var kv in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock (kv.Key)) {
                if(!roleIDList.Contains(kv.Key)) {
                    roleIDList.Add (kv.Key);
                }
            }
        }
    }

    /// <summary>
    /// Finds the current ID and steps with wrap-around: in [A, B, C], left from A gives C and right
    /// from C gives A. If the current ID is not in the list (for example, it was just unlocked),
    /// the ID is unchanged and the panel only refreshes.
    /// </summary>
    private void ChangeRole(GameObject go) {

        for (int i = 0, max = roleIDList.Count; i < max; ++i)
        {
            if (m_OnShowRoleID == roleIDList [i])
            {
                if (go.name.Equals("BtnLeft"))
                {
                    m_OnShowRoleID = i > 0 ? roleIDList [i - 1] : roleIDList [max - 1];
                }
                if (go.name.Equals("BtnRight"))
                {
                    m_OnShowRoleID = i < max - 1 ? roleIDList [i + 1] : roleIDList [0];
                }
                break;
            }
        }

        m_ShowAndSelectRole.RefreshOnShowRole (m_OnShowRoleID);
        UIRefresh ();

    }

    /// <summary>
    /// Unlocks the displayed role, makes it the current role, and opens a reward panel listing it
    /// with count 1.
    /// </summary>
    private void SendRole()
    {
        RoleDataHandle _data = DataCenter.Instance.RoleDataHandle;
        _data.UnlockRole(m_ShowAndSelectRole.OnShowRoleID());
        // Refreshing here drops the role from roleIDList and resets the title, so the second title
        // image must be set after this call.
        UIRefresh ();
        DataCenter.Instance.RoleDataHandle.curRoleID = m_ShowAndSelectRole.OnShowRoleID ();
        DataCenter.Instance.RoleDataHandle = _data;
        m_Title.SetSprit (m_TitleImg2);
        Dictionary<int ,int> dic = new Dictionary<int, int> ();
        dic.Add (m_ShowAndSelectRole.OnShowRoleID(),1);

        TDGetPropContextInfo info = new TDGetPropContextInfo (dic, new Dictionary<int, int> (), () => {
            // The reward panel's close callback waits 0.05 s and then runs the back handler, which
            // ignores its argument, so null is accepted.
            DelayTask.Wait (0.05f, ()=>{
                OnBtnBackClick(null);
            });
        },true, "Image/TDIcons/GetPanelTitle" );
        TDGetPropPanel getRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel> (info);
        if (getRolePanel != null) {
            getRolePanel.Show ();
        }
    }

    /// <summary>
    /// Starts an order keyed by role ID while the role's weapon level is 0, and a fixed order
    /// otherwise.
    /// </summary>
    private void OnBtnEquipmentClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        if (DataCenter.Instance.RoleDataHandle.RoleEquipmentLevelDic [ConfigDataT<TDRoleData>.dataMap [m_OnShowRoleID].weaponId] == 0) {
            UICommunicator.instance.PayOrder (m_OnShowRoleID, null, null);
        } else {
            UICommunicator.instance.PayOrder (28, 19, null, null);
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Most branches pass fixed ID pairs to PayOrder.
    /// FullLevel goes through PurchaseManager with item 13, which onPurchaseSuccessed handles by
    /// maxing the role's level.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        if (go.name.Equals("BtnLeftTopGift"))
        {
            UICommunicator.instance.PayOrder (3, 5, null, null);
        }
        else if (go.name.Equals("BtnRightTopGift1"))
        {
            UICommunicator.instance.PayOrder (10, 6, null, null);
        }
        else if (go.name.Equals("BtnRightTopGift2"))
        {
            UICommunicator.instance.PayOrder (6, 2, null, null);
        }
        else if (go.name.Equals("FullLevel"))
        {
            PurchaseManager.Instance.OrderItem (13, null,SingletonNoMono<SystemCaller>.Instance.setOrderShow());
        }
        else if (go.name.Equals("BtnLeftBottom"))
        {
            Umeng.Analytics.Event ("buy_role_panel_jianghuxiaoxia");
            UICommunicator.instance.PayOrder (26, 17, null, null);
        }
        else if (go.name.Equals("BtnRightBottom"))
        {
            Umeng.Analytics.Event ("buy_role_panel_shengjiang");
            UICommunicator.instance.PayOrder (28, 19, null, null);
        }
        else if (go.name.Equals("buy"))
        {
            // Uses the same IsAllRoleUnlock test as UIRefresh, so the order matches the content
            // shown.
            if (DataCenter.Instance.RoleDataHandle.IsAllRoleUnlock()) {
                Umeng.Analytics.Event ("buy_role_panel_wulinmeng");
                UICommunicator.instance.PayOrder (29, 20, null, null);
            } else {
                UICommunicator.instance.PayOrder (34, 9, null, null);
            }
        }
    }
    /// <summary>
    /// Two specific role IDs are sold as real-money items 8 and 7, which onPurchaseSuccessed
    /// finishes through SendRole. Other roles are paid with costType currency if the player has
    /// enough. If not, costTypes 60002 and 60001 offer a gift pack whose success callback deducts
    /// the cost and unlocks the role. Any other costType with too little currency does nothing.
    /// </summary>
    private void OnBtnBuyRoleClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        Umeng.Analytics.Event ("buy_role_panel_goumaijuese");
        if(m_ShowAndSelectRole.OnShowRoleID() == 2101) {
            PurchaseManager.Instance.OrderItem (8, null, SingletonNoMono<SystemCaller>.Instance.setOrderShow());
        } else if(m_ShowAndSelectRole.OnShowRoleID() == 4101) {
            PurchaseManager.Instance.OrderItem (7, null, SingletonNoMono<SystemCaller>.Instance.setOrderShow());
        } else if (DataCenter.Instance.PlayerData.CheckPropEnough (ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costType, ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costValue)) {
            DataCenter.Instance.PlayerData.MinusProp(ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costType, ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costValue);
            SendRole ();
        } else if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == 60002) {
            UIManager.Instance.ShowTip(null, null,TipType.Confirm, "元宝不足", 
                ()=>{
                    TDGiftPanelData gData = new TDGiftPanelData(3,null,()=>{
                        // The role is read when the callback runs, not when the tip opened.
                        DataCenter.Instance.PlayerData.MinusProp(ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costType, ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costValue);
                        SendRole();
                    },null,null);
                    TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(gData);
                    if (giftPanel != null) {
                        giftPanel.Show ();                             
                    }
                });
        } else if (ConfigDataT<TDRoleData>.dataMap[m_ShowAndSelectRole.OnShowRoleID()].costType == 60001) {
            UIManager.Instance.ShowTip(null, null,TipType.Confirm, "玉币不足", 
                ()=>{
                    TDGiftPanelData gData = new TDGiftPanelData(6,null,()=>{
                        DataCenter.Instance.PlayerData.MinusProp(ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costType, ConfigDataT<TDRoleData>.dataMap [m_ShowAndSelectRole.OnShowRoleID()].costValue);
                        SendRole();
                    },null,null);
                    TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(gData);
                    if (giftPanel != null) {
                        giftPanel.Show ();                             
                    }
                });
        }
    }

    /// <summary>
    /// Returns to m_BackUI if set, also triggering ShowUnlockRole on a TDPassSelectPanel; otherwise
    /// it opens TDRolePanel. This panel hides in either case. go is unused, so SendRole's null is
    /// fine.
    /// </summary>
    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio ("button", UIManager.Instance.GetCanvasTrans (), false, true, AudioType.Sound);
        if (m_BackUI != null)
        {
            m_BackUI.Show ();
            if (m_BackUI.GetType () == typeof(TDPassSelectPanel))
            {
                TDPassSelectPanel panel = (TDPassSelectPanel)m_BackUI;
                panel.ShowUnlockRole ();
            }
        }
        else
        {
            TDRolePanel rolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDRolePanel> ();
            if(rolePanel != null)
            {
                rolePanel.Show ();
            }
        }
        Hide ();
    }

    /// <summary>
    /// OnHide clears this, so it must be set again for each showing.
    /// </summary>
    public void BackUI (UIBoxBase box)
    {
        m_BackUI = box;
    }

    /// <summary>
    /// IPurchase callback. Type 9 navigates back like OnBtnBackClick but without the click sound.
    /// Type 13 raises the displayed role to maxGrde and saves. Types 7 and 8 unlock the role. Types
    /// 13, 7 and 8 also add the PaymentData price for that type to TDAmount. Other types are
    /// ignored.
    /// </summary>
    public void onPurchaseSuccessed (int type)
    {
        TDGetPropContextInfo info = null;
        TDGetPropPanel getRolePanel = null;
        switch (type)
        {
            case 9:
                {
                    if (m_BackUI != null)
                    {
                        m_BackUI.Show ();
                        if (m_BackUI.GetType () == typeof(TDPassSelectPanel))
                        {
                            TDPassSelectPanel panel = (TDPassSelectPanel)m_BackUI;
                            panel.ShowUnlockRole ();
                        }
                    }
                    else
                    {
                        TDRolePanel rolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDRolePanel> ();
                        if(rolePanel != null)
                        {
                            rolePanel.Show ();
                        }
                    }
                    Hide ();
                }
                break;
            case 13:
                {
                    DataCenter.Instance.RoleDataHandle.AddRoleLevel (m_ShowAndSelectRole.OnShowRoleID (), ConfigDataT<TDRoleData>.dataMap [m_OnShowRoleID].maxGrde);
                    DataCenter.Instance.RoleDataHandle.SaveConfigData ();
                    UIRefresh ();
                    DataCenter.Instance.PlayerData.TDAmount += ConfigDataT<PaymentData>.dataMap [type].Price;
                    DataCenter.Instance.PlayerData.SaveConfigData ();
                }
                break;
            case 7:
            case 8:
                {
                    SendRole ();
                    DataCenter.Instance.PlayerData.TDAmount += ConfigDataT<PaymentData>.dataMap [type].Price;
                    DataCenter.Instance.PlayerData.SaveConfigData ();
                }
                break;
        }
    }

    /// <summary>
    /// Failed purchases leave the panel unchanged.
    /// </summary>
    public void onPurchaseFailed()
    {

    }
}
