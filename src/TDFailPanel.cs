/*
 * Serves as the failure screen shown after a lost level. On show it registers for purchase
 * notifications, reports the failed level to analytics, plays a sound and sets the left gift
 * button's label. OnHide unregisters and resumes time. Every button goes through OnBtnClick, which
 * tells them apart by GameObject name. The left gift label (UIRefresh) and the left gift click
 * follow the same four-step priority chain, so the two must be changed together.
 */
using Umeng;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using UGUI;

public class TDFailPanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// Label of the left gift button. It is cached in OnCreate and rewritten by UIRefresh, so
    /// OnCreate must run before the first show.
    /// </summary>
    UIText BtnLeftGiftName;
    protected override void OnCreate()
    {
        base.OnCreate();    
        // All six buttons share one handler that matches on the GameObject name, so renaming one
        // of these objects under BG stops its click from doing anything.
        GetElement<UIButton>("BG/BtnClose").OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("BG/BtnBack").OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("BG/BtnRestart").OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("BG/BtnLeftGift").OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("BG/BtnRoleUpLv").OnBindEventClick(OnBtnClick);
        GetElement<UIButton>("BG/BtnWeaponUpLv").OnBindEventClick(OnBtnClick);
        BtnLeftGiftName=GetElement<UIText>("BG/BtnLeftGift/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // This registration is paired with UnRegisterNotify in OnHide. Only while the panel is
        // shown can onPurchaseSuccessed refresh the label.
        PurchaseManager.Instance.RegisterNotify(this);
        // The level is reported as a formatted id, for example curGamePass 7 gives "level-7".
        GA.FailLevel(string.Format("level-{0}", DataCenter.Instance.PassData.curGamePass));
        
        AudioManager.Instance.PlayAudio("shibai", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0);
        UIRefresh();
    }
    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        // Every path that hides this panel resumes game time.
        TimeManager.Instance.GameResume();
    }
    /// <summary>
    /// The first matching condition wins. For example, with the current role's weapon state
    /// nonzero, all roles unlocked and Vip 0, the third label is shown.
    /// </summary>
    void UIRefresh()
    {
        RoleDataHandle rdh = DataCenter.Instance.RoleDataHandle;
        // Indexing the dictionary throws if curRoleID has no entry.
        if (rdh.RoleWeaponStateDic[rdh.curRoleID] == 0)
        {
            BtnLeftGiftName.SetText("购买神器");
        }
        else if (!rdh.IsAllRoleUnlock())
        {
            // The label embeds the config name of the role returned by
            // PriceHighestAndDontUnlockRole, so that id must exist in dataMap.
            BtnLeftGiftName.SetText(string.Format("解锁{0}",ConfigDataT<TDRoleData>.dataMap[rdh.PriceHighestAndDontUnlockRole()].name));
        }
        else if (DataCenter.Instance.PlayerData.Vip <= 0)
        {
            BtnLeftGiftName.SetText("加入武林盟");
        }
        else
        {
            BtnLeftGiftName.SetText("巅峰决战礼包");
        }       
    }
    void OnBtnClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0);
        // BtnClose and BtnBack run identical steps.
        if (go.name.Equals("BtnClose"))
        {
            Analytics.Event("fail_panel_backMainPanel");
            // Hide runs first, so OnHide unregisters and resumes time before the target panel is
            // passed to GSMain and the state switches.
            Hide();
            GSMain.JumpToUI(typeof(TDMainPanel));
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        else if (go.name.Equals("BtnBack"))
        {
            Analytics.Event("fail_panel_backMainPanel");
            Hide();
            GSMain.JumpToUI(typeof(TDMainPanel));
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        else if (go.name.Equals("BtnRestart"))
        {
            Analytics.Event("fail_panel_restart");
            PlayerData mPD = DataCenter.Instance.PlayerData;
            // When energy suffices, the pass cost is deducted and the game state is entered again
            // directly.
            if (EnergyManager.Instance.EneryEnough())
            {
                mPD.MinusProp((int)EnumDataDef.TDPropDataName.ownenergy, SingletonNoMono<TDGameGlobalData>.Instance.energyPassConsume);
                GameStateManager.Instance.ChangeGS<GSGame>();
            }
            else
            {
                // When energy is short, a confirm tip appears, and confirming it opens gift panel
                // 9.
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足!",
                        () =>
                        {
                            #region 打开购买体力礼包界面
                            
                            // The callbacks are, in order, purchase, cancel and return. Purchase
                            // deducts via the captured mPD and restarts, cancel is null, and
                            // return leaves to the main panel.
                            TDGiftPanelData tgp = new TDGiftPanelData(9, null,
                                //购买事件
                                () =>
                                {
                                    mPD.MinusProp(60000, SingletonNoMono<TDGameGlobalData>.Instance.energyPassConsume);
                                    GameStateManager.Instance.ChangeGS<GSGame>();
                                },
                                //取消事件
                                null,
                                //返回
                                () => 
                                {
                                    Hide();
                                    GSMain.JumpToUI(typeof(TDMainPanel));
                                    GameStateManager.Instance.ChangeGS<GSMain>();
                                });                           
                            // CreateAndGetUIPage can return null, and the page is shown only if it
                            // was created.
                            TDGiftPanel mGiftPanel = GameStateManager.Instance.pCurrentGS
                                .CreateAndGetUIPage<TDGiftPanel>(tgp);
                            if (mGiftPanel != null)
                            {
                                mGiftPanel.Show();
                            }
                            #endregion
                        }
                        );
            }
        }
        else if (go.name.Equals("BtnLeftGift"))
        {
            Analytics.Event("fail_panel_libao");
            // This chain mirrors UIRefresh, so the click does what the label promises.
            RoleDataHandle rdh = DataCenter.Instance.RoleDataHandle;
            if (rdh.RoleWeaponStateDic[rdh.curRoleID] == 0)
            {
                TDBuyWeaponData weaponData = new TDBuyWeaponData(ConfigDataT<TDRoleData>.dataMap[rdh.curRoleID].weaponId,rdh.curRoleID);
                TDBuyWeaponPanel buyWeaponPanel = GameStateManager.Instance.pCurrentGS
                        .CreateAndGetUIPage<TDBuyWeaponPanel>(weaponData);
                if (buyWeaponPanel != null)
                {
                    buyWeaponPanel.Show();
                }
            }
            else if (!rdh.IsAllRoleUnlock())
            {  
                Hide();
                // curRoleID is overwritten with the locked role before the buy panel opens, so the
                // new selection persists after leaving this screen.
                rdh.curRoleID = rdh.PriceHighestAndDontUnlockRole();
                TDBuyRolePanel buyRolePanel = GameStateManager.Instance.pCurrentGS
                    .CreateAndGetUIPage<TDBuyRolePanel>(rdh.curRoleID);
                if (buyRolePanel != null)
                {
                    buyRolePanel.Show();
                }
                GSMain.JumpToUI(typeof(TDBuyRolePanel));
                GameStateManager.Instance.ChangeGS<GSMain>();
            }
            else if (DataCenter.Instance.PlayerData.Vip <= 0)
            {
                Hide();
                // Players with Vip 0 or below are sent to the main panel with the VIP panel.
                GSMain.JumpToUI(typeof(TDMainPanel), typeof(TDVIPPanel));
                GameStateManager.Instance.ChangeGS<GSMain>();
            }
            else
            {
                // When every other case is satisfied, gift panel 25 opens over this screen without
                // hiding it.
                TDGiftPanelData tgp = new TDGiftPanelData(25, null);
                TDGiftPanel mGiftPanel = GameStateManager.Instance.pCurrentGS
                    .CreateAndGetUIPage<TDGiftPanel>(tgp);
                if (mGiftPanel != null)
                {
                    mGiftPanel.Show();
                }
            }
        }
        else if (go.name.Equals("BtnRoleUpLv"))
        {
            Analytics.Event("fail_panel_role");
            Hide();
            // A buy panel for the current role is created in the current state, and then the main
            // state is directed to TDRolePanel.
            TDBuyRolePanel buyRolePanel = GameStateManager.Instance.pCurrentGS
                    .CreateAndGetUIPage<TDBuyRolePanel>(DataCenter.Instance.RoleDataHandle.curRoleID);
            if (buyRolePanel != null)
            {
                buyRolePanel.Show();
            }
            GSMain.JumpToUI(typeof(TDRolePanel));
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        else if (go.name.Equals("BtnWeaponUpLv"))
        {
            Analytics.Event("fail_panel_equipment");
            Hide();
            TDEquipmentPanel equipmentPanel = GameStateManager.Instance.pCurrentGS
                .CreateAndGetUIPage<TDEquipmentPanel>(DataCenter.Instance.RoleDataHandle.curRoleID);
            if (equipmentPanel != null)
            {
                equipmentPanel.Show();
            }
            GSMain.JumpToUI(typeof(TDEquipmentPanel));
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
    }
    /// <summary>
    /// Only the listed purchase types refresh the label, since they can change the weapon state,
    /// unlocks or Vip that UIRefresh reads. Other types are ignored.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        switch (type)
        {
		    case 21:
		    case 22:
		    case 23:
		    case 24:
		    case 25:
		    case 11:
		        UIRefresh();
			    break;
			
		    default:
			    break;
        }
    }
    /// <summary>
    /// Failed purchases are ignored.
    /// </summary>
    public void onPurchaseFailed()
    {
    }
}
