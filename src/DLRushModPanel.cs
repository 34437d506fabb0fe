using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Character selection screen: shows one role at a time with a dot per role, runs guide steps, and
/// handles buying, selecting and menu navigation.
/// </summary>
public class DLRushModPanel : UIBoxBase, IProp

{
    private RenderIdleUnit IdlesUnit;
    private GameObject roleDlg;
    private UIImage usingImg;
    private UIButtonDot UPRoleBtn;

    private List<UIImageDot> roleList = new List<UIImageDot>();
    private List<int> RoleIdList;
    private int OnshowRoleID;

    private UIRawImage rawImage;
    private UIRawImage ShadowRawImg;

    private UIButton BeginBtn;
    private UIButton RightBtn;
    private UIButton LeftBtn;
    private UIButton PetBtn;

    private UIButton TouShuBtn;

    private int costTypeID;

    private float ChangeRoleTime = 3f;
    private int GameRoleCurNum = 1;

    private bool mAutoChanging = false;

    public DLRushModPanel()
    { }

    protected override void OnCreate()
    {
        RoleIdList = new List<int>();

        rawImage = GetElement<UIRawImage>("RoleChoose/RoleRawImg");
        ShadowRawImg = GetElement<UIRawImage>("RoleChoose/ShadowRawImg");

        BeginBtn = GetElement<UIButton>("BeginBtn"); BeginBtn.OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/BackBtn").OnBindEventClick(ButtonClick);

        PetBtn = GetElement<UIButton>("ListInfo/PetBtn"); PetBtn.OnBindEventClick(ButtonClick);

        GetElement<UIButton>("ListInfo/RoleBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/AchieveBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/DutyBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ShopBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ActivtyBtn").OnBindEventClick(ButtonClick);

        LeftBtn = GetElement<UIButton>("RoleChoose/LeftBtn");
        RightBtn = GetElement<UIButton>("RoleChoose/RightBtn");
        LeftBtn.OnBindEventClick(ButtonClick);
        RightBtn.OnBindEventClick(ButtonClick);

        UPRoleBtn = GetElement<UIButtonDot>("RoleChoose/UpRolebtn");
        UPRoleBtn.OnBindEventClick(ButtonClick);
        usingImg = GetElement<UIImage>("RoleChoose/useImg");

        roleDlg = transform.Find("RoleChoose/RoleList/Dlg0").gameObject;
        // The 3-second default only applies until this global value replaces it.
        ChangeRoleTime = SingletonNoMono<GameGlobalData>.Instance.roleSelectChangeTimeUI;

        foreach (KeyValuePair<int, int> pairs in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            RoleIdList.Add(pairs.Key);
        }
        // Sorted ascending, so left/right cycling and the "next locked role" search walk ids in
        // numeric order.
        RoleIdList.Sort();

        TouShuBtn = GetElement<UIButton>("TouShuBtn");
        TouShuBtn.OnBindEventClick(TouShuBtnClick);
    }

    private void TouShuBtnClick(GameObject go)
    {
        if(go.name.Equals("TouShuBtn"))
        {
            DLTouSuPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTouSuPanel>(null, null);

            if (null != panel)
            {
                panel.Show();
            }
        }
    }

    public override void PlayShowAnimation()
    {
    }

    protected override void OnShow()
    {
        base.OnShow();

        RandomLogic ranlg = new RandomLogic();
        // A new DailyNum is drawn only when the stored one is rejected; otherwise it is kept
        // across shows.
        if (!ranlg.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum))
        {
            DataCenter.Instance.PlayerData.DailyNum = ranlg.RandomArray(52101, 52122, 8);
        }

        CommonPanel shownCommon = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>(null, null);
        if (null != shownCommon)
        {
            shownCommon.Show();
        }
        RefreshOnShowRole();
        // Runs after RefreshOnShowRole, so the guide starts from the role on display.
        CheckGuideStep();
        // Paired with UnRegisterNotify in OnHide.
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
    }

    public void RefreshOnShowRole()
    {
        // Until guide 12 is finished the current role is shown; after that, the lowest locked id
        // above OnshowRoleID, skipping 3101 and 4101.
        if (!DataCenter.Instance.PlayerData.FinishedGuides.Contains((int)GuideDataHandler.GuideStep.UIGuide12))
        {
            OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        }
        else
        {
            for (int i = 0; i < RoleIdList.Count; i++)
            {
                if (RoleIdList[i] == 3101 || RoleIdList[i] == 4101)
                {
                    continue;
                }
                if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(RoleIdList[i]) && RoleIdList[i] > OnshowRoleID)
                {
                    OnshowRoleID = RoleIdList[i];
                    break;
                }
            }
        }

        // No role qualified (all unlocked, or only skipped ids locked), so fall back to the
        // current role.
        if (OnshowRoleID == 0)
            OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;

        RoleDisplayInit();
    }

    #region game guide

    /// <summary>
    /// Only the first matching branch runs; GuideGroup must have at least six entries, since
    /// indexes 2 to 5 are read.
    /// </summary>
    private void CheckGuideStep()
    {
        PlayerData pData = DataCenter.Instance.PlayerData;
        // step 11
        if (!pData.FinishedGuides.Contains(11) && pData.GuideGroup[2] != 0)
        {
            GuidStep11StartCharacter step11 = new GuidStep11StartCharacter(UPRoleBtn);
            GuideManager.Instance.StartGuide(step11);
        }
        // step 14
        else if (pData.GuideGroup[3] != 0 && pData.GuideGroup[4] == 0)
        {
            //step 14-4 & 14-5
            if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(3101))
            {
                // Thousands digit minus 3: id 5101 gives 2, pointing at LeftBtn for 2 steps; any
                // id below 3000 gives a negative value, pointing at RightBtn.
                int stepOffset = OnshowRoleID / 1000 - 3;
                GuidStep14StartCharacter step14;
                if (stepOffset > 0)
                {
                    step14 = new GuidStep14StartCharacter(LeftBtn, UPRoleBtn, BeginBtn, Misc.Abs(stepOffset));
                }
                else
                {
                    step14 = new GuidStep14StartCharacter(RightBtn, UPRoleBtn, BeginBtn, Misc.Abs(stepOffset));
                }
                GuideManager.Instance.StartGuide(step14);
            }
            else
            {
                // PlayerData is assigned back so the flag is stored before the state change.
                pData.SuperQiangBought = 1;
                DataCenter.Instance.PlayerData = pData;
                GameStateManager.Instance.ChangeGS<GSMain>();
            }


        }
        //step 18
        else if (pData.GuideGroup[4] != 0 && pData.GuideGroup[5] == 0)
        {
            GuidStep18StartPet step18 = new GuidStep18StartPet(PetBtn);
            GuideManager.Instance.StartGuide(step18);
        }
    }
    #endregion

    #region Role action

    /// <summary>
    /// Adds one dot per RoleStateDic entry on every show; RoleDisplayRelease clears roleList on
    /// hide, so entries do not pile up across shows.
    /// </summary>
    private void RoleDisplayInit()
    {

        GameRoleCurNum = 0;

        for (int i = 0; i < DataCenter.Instance.RoleDataHandle.RoleStateDic.Count; i++)
        {
            roleList.Add(AddElement<UIImageDot>(roleDlg, string.Format("Dlg{0}", i)));
        }

        UIImageDotListRefresh();

        IdlesUnit = new RenderIdleUnit(rawImage);

        ShadowRawImg.SetTexture(IdlesUnit.pTexture);

        RoleRefresh();
    }

    /// <summary>
    /// Auto-advances every ChangeRoleTime seconds; any manual left/right click clears mAutoChanging and
    /// stops it.
    /// </summary>
    private IEnumerator ChangeRole()
    {
        mAutoChanging = true;
        yield return new WaitForSeconds(ChangeRoleTime);
        while (mAutoChanging)
        {
            OnSelectRoleClick_Right();
            // GameRoleCurNum is the index before the step, so with 4 roles the loop stops right
            // after wrapping from index 3 back to index 0.
            if (GameRoleCurNum == DataCenter.Instance.RoleDataHandle.RoleStateDic.Count - 1)
            {
                mAutoChanging = false;
            }
            yield return new WaitForSeconds(ChangeRoleTime);
        }

    }
    public void UIImageDotListRefresh()
    {
        int index = 0;
        // The dot index matches roleList only because both are built by enumerating RoleStateDic
        // in the same order; roleList needs at least Count entries.
        foreach (KeyValuePair<int, int> pairs in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            if (pairs.Key == OnshowRoleID)
            {
                roleList[index].ShowAndHide(true);
            }
            else
            {
                roleList[index].ShowAndHide(false);
            }
            index++;
        }
        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID && DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID))
        {
            usingImg.gameObject.SetActive(true);
            UPRoleBtn.Refresh("Image/RushModPanel/Strong", UIButtonDotMode.Stronger);
        }
        else if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID))
        {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);
        }
        else
        {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Get", UIButtonDotMode.Get);
        }

        UPRoleBtn.gameObject.SetActive(true);
        // At max level, the strengthen action is replaced with Using, and the button is hidden
        // while the role is in use.
        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID && DataCenter.Instance.RoleDataHandle.CheckIsLevelMax(OnshowRoleID))
        {
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);
            if (usingImg.gameObject.activeSelf)
                UPRoleBtn.gameObject.SetActive(false);
        }
    }

    private void OnSelectRoleClick(GameObject go)
    {

        // A manual pick stops the voice line and cancels the auto-advance loop.
        GameCommand.StopBuyInforVoice();

        mAutoChanging = false;
        int totalNum = RoleIdList.Count;
        for (int i = 0, count = totalNum; i < count; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                if (go.name.Equals("LeftBtn"))
                {
                    // Wraps around: left from the first id goes to the last, and right from the
                    // last goes to the first. An id not in the list leaves OnshowRoleID unchanged.
                    OnshowRoleID = i > 0 ? RoleIdList[i - 1] : RoleIdList[totalNum - 1];
                    break;
                }

                if (go.name.Equals("RightBtn"))
                {
                    OnshowRoleID = i < totalNum - 1 ? RoleIdList[i + 1] : RoleIdList[0];
                    break;
                }

            }
        }
        UIImageDotListRefresh();
        RoleRefresh();
    }

    private void OnSelectRoleClick_Right()
    {
        int totalNum = RoleIdList.Count;
        for (int i = 0, count = totalNum; i < count; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                GameRoleCurNum = i;
                // GameRoleCurNum keeps the old index; ChangeRole relies on this for its stop test.
                OnshowRoleID = i < totalNum - 1 ? RoleIdList[i + 1] : RoleIdList[0];
                break;
            }
        }
        UIImageDotListRefresh();
        RoleRefresh();
    }

    private void RoleRefresh()
    {
        GameCommand.PlayBuyInfoVoice(OnshowRoleID);
        IdlesUnit.ClearIdles(-1.15f);
    }

    private IEnumerator SetAni()
    {
        yield return new WaitForSeconds(0f);
    }

    #endregion
    //隐藏

    
    protected override void OnHide()
    {
        base.OnHide();
        // Reset to 0 so the next show picks the displayed role again from scratch.
        OnshowRoleID = 0;
        GameCommand.StopBuyInforVoice();
        RoleDisplayRelease();
        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BeginBtn"))
        {
        }
        else if (go.name.Equals("BackBtn"))
        {
            Hide();
            MainPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MainPanel>(null, null);
            
            if (null != shown)
            {
                shown.Show();
            }
        }
        else if (go.name.Equals("PetBtn"))
        {
        }
        else if (go.name.Equals("RoleBtn"))
        {
            Hide();
            CharacterPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, null);

            if (null != shown)
            {
                shown.Show();
            }
        }
        else if (go.name.Equals("AchieveBtn"))
        {
            Hide();


            TaskPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TaskPanel>(null, null);

            if (null != shown)
            {
                shown.SetStateData(2);
                shown.Show();
            }
        }
        else if (go.name.Equals("DutyBtn"))
        {
            Hide();
            TaskPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TaskPanel>(null, null);

            if (null != shown)
            {
                shown.SetStateData(0);
                shown.Show();
            }
        }
        else if (go.name.Equals("ShopBtn"))
        {
            ShopPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Gift, null);

            if (null != shown)
            {
                shown.Show();
            }
        }
        else if (go.name.Equals("ActivtyBtn"))
        {
            Logger.Log("<color=yellow>" + go.name + "</color>");
        }
        else if (go.name.Equals("LeftBtn"))
        {
            OnSelectRoleClick(go);
        }
        else if (go.name.Equals("RightBtn"))
        {
            OnSelectRoleClick(go);
        }
        else if (go.name.Equals("UpRolebtn"))
        {
            // The mode was set by UIImageDotListRefresh: Stronger opens CharacterPanel, Get starts
            // a purchase, Using selects the shown role.
            if (UPRoleBtn.ButtonMode == UIButtonDotMode.Stronger)
            {
                Hide();
                CharacterPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, null);

                if (null != shown)
                {
                    shown.Show();
                }
            }
            else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Get)
            {
                OnClickBuyRole();
            }
            else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Using)
            {
                // RoleDataHandle is read, changed and assigned back so the new selection is
                // stored.
                var roleDataHandle = DataCenter.Instance.RoleDataHandle;
                roleDataHandle.curRoleID = OnshowRoleID;
                DataCenter.Instance.RoleDataHandle = roleDataHandle;
                UIImageDotListRefresh();
            }
        }
    }

    /// <summary>
    /// Returns true and opens a prompt when charId is locked, false when it is unlocked; the price
    /// is read for OnshowRoleID.
    /// </summary>
    private bool RemindPurchaseChar(int charId)
    {
        if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(charId))
        {
            costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
            // costType 0 means there is no prop price; the role's gift offer opens instead.
            if (costTypeID != 0)
            {
                int cost = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;

                StringBuilder showStr = new StringBuilder();
                // {0} is the cost prop's tips label and {1} the amount, e.g. tips label then 100.
                showStr.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", ConfigDataT<PropData>.dataMap[costTypeID].tips, cost);

                TipData tipdata = new TipData(EnumDataDef.TipType.ConfirmCancle, showStr.ToString());

                DLTipPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(tipdata, null);
                
                if (null != shown)
                {
                    shown.Show();
                }
                
                shown.OnTipConfirm = OnConfirmBuyRole;
            }
            else
            {
                MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void OnClickBuyRole()
    {
        costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        if (costTypeID != 0)
        {
            int cost = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;

            StringBuilder showStr = new StringBuilder();
            showStr.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", ConfigDataT<PropData>.dataMap[costTypeID].tips, cost);

            TipData tipdata = new TipData(EnumDataDef.TipType.ConfirmCancle, showStr.ToString());
            DLTipPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(tipdata, null);

            if (null != shown)
            {
                shown.Show();
            }
            
            shown.OnTipConfirm = OnConfirmBuyRole;
        }
        else
        {
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
        }
    }

    private void OnConfirmBuyRole(GameObject go)
    {
        PlayerData tempMenu = DataCenter.Instance.PlayerData;

        int costType = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        int cost = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
        // The role is added and both data handles are written back only when MinusProp returns
        // true.
        if(tempMenu.MinusProp(costType, cost))
        {
            var temp = DataCenter.Instance.RoleDataHandle;
            tempMenu.AllAdd(OnshowRoleID, 0);
            DataCenter.Instance.RoleDataHandle = temp;
            DataCenter.Instance.PlayerData = tempMenu;

            UIImageDotListRefresh();

            // The reward popup shows a single unit of the bought role id.
            Dictionary<int, int> _itemIDSNum = new Dictionary<int, int> { { OnshowRoleID, 1 } };
            GetPropContextInfo data = new GetPropContextInfo(_itemIDSNum, "Image/DailyPanel/", "TitleCongratulationsGet");

            DLGetPropPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(data, null);

            if (null != shown)
            {
                shown.Show();
            }
        }
        else
        {
            // Invoked with zero delay, so NoEnough2Pay runs later through Invoke rather than
            // inside this callback.
            Invoke("NoEnough2Pay", 0f);
        }
    }

    private void NoEnough2Pay()
    {
    }


    private void RoleDisplayRelease()
    {
        roleList.Clear();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();

        if (IdlesUnit != null)
            IdlesUnit.ReleaseSourse();

        

    }

    public void BeginGameCtl()
    {
        // Only a locked current role produces a tip here.
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(DataCenter.Instance.RoleDataHandle.curRoleID))
        {
        }
        else
        {
            TipData tip = new TipData(EnumDataDef.TipType.Confirm, UILanguage.RoleUnlock);

            DLTipPanel shown = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(tip, null);

            if (null != shown)
            {
                shown.Show();
            }
            
        }
    }

    #region IProps Impl
    public void PropDetailInfo(DLPropTotalInfo val)
    {
    }

    #endregion
}
