/*
 * Shows the character screen: a 3D model of one role or of its changer form, the role's name,
 * level, heart row, attack and bonus stats, its skills, a head row for every role, and buttons to
 * buy, deploy and level up. OnCreate loads sprites, collects the sorted role ids and binds
 * widgets. OnShow registers OnRoleDataChange with BindingWatcher, starts on the deployed role and
 * refreshes; OnHide unregisters and shows the previous panel or the rush-mode panel. Click
 * handlers either change OnshowRoleID or isRoleOnShow and redraw, or change
 * RoleDataHandle/PlayerData and write them back to DataCenter. Head, heart and skill widgets are
 * created from template children through AddElement and reused while the panel stays shown.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System;
using DG.Tweening;
using UGUI;

public class CharacterPanel : UIBoxBase {

    //sprite
    Sprite RedHeart;
    /// <summary>
    /// RedHeart fills the first initialHp slots of the heart row, and AlphaHeart fills the
    /// remaining slots up to the role's maxHp.
    /// </summary>
    Sprite AlphaHeart;
    /// <summary>
    /// Format string for sprite paths; {0} takes a sprite name such as "HPFullBlood".
    /// </summary>
    const string SpPath = "Image/CharacterPanel/{0}";

    //data
    int MaxCharaNum = 3;
    /// <summary>
    /// Keys of RoleStateDic, sorted ascending; this order drives both the head row and the
    /// left/right cycling.
    /// </summary>
    List<int> RoleIdList;
    /// <summary>
    /// Only RefresRoleShow reads this flag. Left and right reset it to true, and Switch flips it.
    /// </summary>
    bool isRoleOnShow = false; //true:角色界面 false:复活角界面
    /// <summary>
    /// The role being displayed, which can differ from the deployed role (curRoleID). Every table
    /// lookup in RefreshUI is keyed on it.
    /// </summary>
    private int OnshowRoleID { get; set; }

    //渲染角色
    RenderIdleUnit IdlesUnit;
    /// <summary>
    /// changerAni receives the Animator of the model most recently added by RefresRoleShow and is
    /// used to fire its ShowTrigger.
    /// </summary>
    Animator charaAni, changerAni;
    UIRawImage CharaRawImage;

    //UI
    UIText CharaName, Level;
    UIText AtkAttr, ScorIncAttr, GoldIncAttr;
    GameObject HpItem, HeadItem, SkillItem;
    /// <summary>
    /// headList[i] shows RoleIdList[i]. hpList[i] is heart i, and skillItemList[j] is skill j of
    /// the displayed role.
    /// </summary>
    List<UIHeadItem> headList;
    List<UIImage> hpList;
    List<UISkillItem> skillItemList;

    /// <summary>
    /// Played on the score board each time the displayed role changes through a head, left or right
    /// click.
    /// </summary>
    UITweenPosition BoardTween;
    /// <summary>
    /// Buy-cost prop id stored by OnClickBuyRole; 0 means the role has no currency price, and the
    /// gift UI opens instead of the confirm dialog.
    /// </summary>
    int costTypeID = 0;

    //tips
    GameObject UsingTag;

    //操作按钮
    UIButton OnBoardBtn, BackBtn;  //上阵按钮
    UIButton GrowUpBtn;     //升级按钮
    UIImage GrowUpCostType; //升级消耗类型图标
    UIText GrowUpCostValue; //升级消耗值
    UIButton GrowMaxBtn;    //满级按钮
    UIImage GrowMaxCostType;//满级消耗类型图标
    UIText GrowMaxCostValue;//满级消耗值
    UIButton BuyBtn;        //购买按钮
    UIImage BuyCostType;    //购买消耗类型图标
    UIText BuyCostValue;    //购买消耗值
    Transform EffectNode1;
    Transform EffectNode2;
    Transform EffectNode3;
    public CharacterPanel()
    {

    }

    /// <summary>
    /// Runs once per panel: loads both heart sprites, builds RoleIdList, finds the template items
    /// and binds every button handler.
    /// </summary>
    protected override void OnCreate()
    {
        //角色资源
        StringBuilder t_sb = new StringBuilder();
        t_sb.AppendFormat(SpPath, "HPFullBlood");
        RedHeart = ObjectLoader.GetSpriteBySpriteHolder(t_sb.ToString());
        // Clears the builder so it can be reused for the next path.
        t_sb.Length = 0;

        t_sb.AppendFormat(SpPath, "HPEmplyBlood");
        AlphaHeart = ObjectLoader.GetSpriteBySpriteHolder(t_sb.ToString());

        RoleIdList = new List<int>();
        // The roles listed are exactly the keys present in RoleStateDic at creation; sorting makes
        // their order independent of dictionary order.
        foreach( var keyvalue in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            RoleIdList.Add(keyvalue.Key);
        }
        RoleIdList.Sort();

        //UI对象初始化
        headList = new List<UIHeadItem>();
        hpList = new List<UIImage>();
        skillItemList = new List<UISkillItem>();

        var Board = transform.Find("ScoreBoard");
        // The three *Item0 children act as templates for AddElement when RefreshUI needs more
        // hearts, skills or heads.
        HpItem = Board.Find("HpGrid/HpItem0").gameObject;
        HeadItem = transform.Find("HeadList/HeadItem0").gameObject;
        SkillItem = Board.Find("SkillPad/SkillItem0").gameObject;

        //Model渲染元素
        CharaRawImage = GetElement<UIRawImage>("CharaRawImage");

        //Button的事件监听
        BoardTween = Board.GetComponent<UITweenPosition>();

        BackBtn = GetElement<UIButton>("BackBtn");
        BackBtn.OnBindEventClick(OnClickBack);

        GetElement<UIButton>("LeftBtn").OnBindEventClick(OnClickLeft);
        GetElement<UIButton>("RightBtn").OnBindEventClick(OnClickRight);
        GetElement<UIButton>("SwitchBtn").OnBindEventClick(OnClickSwitch);



        //名字，等级，属性
        CharaName = GetElement<UIText>("ScoreBoard/CharaName");
        Level = GetElement<UIText>("ScoreBoard/Level");
        AtkAttr = GetElement<UIText>("ScoreBoard/AtkAttr/Value");
        ScorIncAttr = GetElement<UIText>("ScoreBoard/ScorIncAttr/Value");
        GoldIncAttr = GetElement<UIText>("ScoreBoard/GoldIncAttr/Value");

        //正在使用标签
        UsingTag = transform.Find("UsingTag").gameObject;

        //上阵按钮
        OnBoardBtn = GetElement<UIButton>("RightButtonPad/OnBoardBtn");
        OnBoardBtn.OnBindEventClick(OnClickOnBoard);

        //升级按钮
        GrowUpBtn = GetElement<UIButton>("RightButtonPad/GrowUpBtn");
        GrowUpCostType = GrowUpBtn.GetElement<UIImage>("CostType");
        GrowUpCostValue = GrowUpBtn.GetElement<UIText>("CostValue");
        GrowUpBtn.OnBindEventClick(OnClickGrowUp);


        //满级按钮
        GrowMaxBtn = GetElement<UIButton>("RightButtonPad/GrowMaxBtn");
        GrowMaxBtn.OnBindEventClick(OnClickGrowMax);


        //购买按钮
        BuyBtn = GetElement<UIButton>("RightButtonPad/BuyBtn");
        BuyBtn.OnBindEventClick(OnClickBuyRole);
        BuyCostType = BuyBtn.GetElement<UIImage>("CostType");
        BuyCostValue = BuyBtn.GetElement<UIText>("CostValue");
        // Level-up effects play at EffectNode1, both here and inside SkillPanel via
        // OnClickGrowMax.
        EffectNode1 = transform.Find("BG/EffectNode1");

    }

    /// <summary>
    /// The order matters: IdlesUnit must exist before RefresRoleShow adds a model, and OnshowRoleID
    /// must be set before either refresh reads the tables.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        CommonPanel Cmm = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (null != Cmm)
        {
            Cmm.Show();
        }
        // Paired with the UnWatch in OnHide, so the role-data callback is only registered while
        // the panel is shown.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.RoleDataHandle, OnRoleDataChange);
        // Each opening starts on the currently deployed role.
        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        isRoleOnShow = true;

        // A new render unit is made on each show, bound to the raw image that displays the model.
        IdlesUnit = new RenderIdleUnit(CharaRawImage);
        RefresRoleShow();
        RefreshUI();


        // The first-open gift is requested once, and the flag is cleared right after the request.
        if (DataCenter.Instance.PlayerData.isFirstOpenCharacterUI)
        {
            MonoSingleton<GiftManager>.Instance.GiftOpenOverCallBack = OnGiftFinished;
            MonoSingleton<GiftManager>.Instance.GetDailyOrCharaUIFirstOpenGift(EnumDataDef.GiftState.CharacterUIFirstOpenGfit);
            DataCenter.Instance.PlayerData.isFirstOpenCharacterUI = false;
        }

        CheckGuideStep();
    }
    /// <summary>
    /// BindingWatcher callback for RoleDataHandle; it redraws the stats and buttons but not the 3D
    /// model.
    /// </summary>
    private void OnRoleDataChange(object Parameter)
    {
        RefreshUI();
    }
    //取值
    void RefreshUI()
    {
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;

        int curLevel = roleDataHandle.RoleLevelDic[OnshowRoleID];  //当前等级         
        int maxLevel = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].maxGrde;  //当前角色最高等级                   
        int curID = roleDataHandle.BindIdWithLevel(OnshowRoleID);  //当前等级对应的属性ID  
        // Example: at level 3 of 5, nextID = curID + 1 (the next level's row); at level 5 of 5,
        // nextID = curID, so no stat shows an up arrow. This assumes attribute rows for
        // consecutive levels have consecutive ids.
        int nextID = (curLevel + 1) > maxLevel ? curID : curID + 1;//下个等级对应的属性ID  
        StringBuilder t_sb = new StringBuilder();

        int changerRoleId = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].changerId;
        // Shows the role name and its changer's name, for example "A/B".
        t_sb.AppendFormat("{0}/{1}", table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].name, table.ConfigDataT<RoleData>.dataMap[changerRoleId].name);
        CharaName.SetText(t_sb.ToString());
        //名字等级
        t_sb.Length = 0;
        t_sb.AppendFormat("{0}/{1}", curLevel, maxLevel);
        Level.SetText(t_sb.ToString());
        //血量Json
        int curHp = table.ConfigDataT<RoleAttrData>.dataMap[curID].initialHp;
        int MaxHp = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].maxHp;


        //心心布局
        if (hpList.Count < MaxHp)
        {
            // Example: hpList.Count 3 and MaxHp 5 give len = 2, adding HpItem3 and HpItem4. The
            // name uses the growing Count, so names stay sequential.
            for (int i = 0, len = (MaxHp - hpList.Count); i < len; i++)
            {
                t_sb.Length = 0;
                t_sb.AppendFormat("HpItem{0}", hpList.Count);
                hpList.Add(AddElement<UIImage>(HpItem, t_sb.ToString()));
            }
        }

        // Example: curHp 2, MaxHp 4 with 5 items gives items 0–1 red, items 2–3 empty, and item 4
        // hidden.
        for (int i = 0; i < hpList.Count; i++)
        {
            hpList[i].SetSprit(i < curHp ? RedHeart : AlphaHeart);
            hpList[i].gameObject.SetActive(i < MaxHp);
        }

        //攻击力
        t_sb.Length = 0;
        int atk = table.ConfigDataT<RoleAttrData>.dataMap[curID].atk;
        t_sb.Append(atk);
        // The arrow appears only when the next level raises the value; at max level it compares a
        // row with itself, so no arrow.
        if (table.ConfigDataT<RoleAttrData>.dataMap[nextID].atk > atk)
        {
            t_sb.Append("↑");
        }
        AtkAttr.SetText(t_sb.ToString());

        //得分增幅
        t_sb.Length = 0;
        float scoreAdd = table.ConfigDataT<RoleAttrData>.dataMap[curID].scoreAdd;
        // The table value is printed as-is followed by "%".
        t_sb.AppendFormat("{0}%", scoreAdd);
        if (table.ConfigDataT<RoleAttrData>.dataMap[nextID].scoreAdd > scoreAdd)
        {
            t_sb.Append("↑");
        }
        ScorIncAttr.SetText(t_sb.ToString());

        //得金币增幅
        t_sb.Length = 0;
        float goldAdd = table.ConfigDataT<RoleAttrData>.dataMap[curID].goldAdd;
        t_sb.AppendFormat("{0}%", goldAdd);
        if (table.ConfigDataT<RoleAttrData>.dataMap[nextID].goldAdd > goldAdd)
        {
            t_sb.Append("↑");
        }
        GoldIncAttr.SetText(t_sb.ToString());

        //角色技能
        List<int> skillldList = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].skillList;
        for (int j = 0; j < skillldList.Count; j++)
        {
            UISkillItem t_uiSkillItem;
            // New items are added only while the list is shorter than the skill list. On an empty
            // list, each pass adds exactly the item for index j.
            if (skillItemList.Count < skillldList.Count)
            {
                t_sb.Length = 0;
                t_sb.AppendFormat("SkillItem{0}", j);
                t_uiSkillItem = AddElement<UISkillItem>(SkillItem, t_sb.ToString());
                // Only the first created skill item is flagged IsSample.
                t_uiSkillItem.IsSample = j == 0;
                skillItemList.Add(t_uiSkillItem);
            }
            t_uiSkillItem = skillItemList[j];
            // Skill unlock is checked with a 1-based index (j + 1), while list positions are
            // 0-based.
            t_uiSkillItem.SetColor(roleDataHandle.CheckRoleSkillUnlock(OnshowRoleID, j + 1) ? Color.white : Color.cyan);
            t_uiSkillItem.SetLock(!roleDataHandle.CheckRoleSkillUnlock(OnshowRoleID, j + 1));
            // SetSkill itself hides the item if no icon sprite exists for the skill id.
            t_uiSkillItem.SetSkill(skillldList[j]);

        }
        // Leftover items from a role with more skills are hidden.
        for (int j = skillldList.Count; j < skillItemList.Count; j++)
        {
            skillItemList[j].gameObject.SetActive(false);
        }

        //角色列表布局
        for (int i = 0, len = RoleIdList.Count; i < len; i++)
        {
            UIHeadItem t_uiHeadItem;
            // Head items are created only while headList is shorter than RoleIdList. They are
            // named by role id, not by index.
            if (headList.Count < len)
            {
                t_sb.Length = 0;
                t_sb.AppendFormat("HeadItem{0}", RoleIdList[i]);
                t_uiHeadItem = AddElement<UIHeadItem>(HeadItem, t_sb.ToString());
                headList.Add(t_uiHeadItem);
            }
            t_uiHeadItem = headList[i];
            t_uiHeadItem.SetHead(RoleIdList[i]);
            t_uiHeadItem.SetColor(roleDataHandle.CheckRoleUnlock(RoleIdList[i]) ? Color.white : Color.cyan);
            // The click callback is reassigned on every refresh; reassigning it is harmless
            // because it is a plain assignment, not an added handler.
            t_uiHeadItem.onCkickHead = OnClickHead;
            // SetSize enlarges the displayed role's head. SetHead's OnselectTag marks the deployed
            // role instead.
            t_uiHeadItem.SetSize(RoleIdList[i] == OnshowRoleID);
            t_uiHeadItem.gameObject.SetActive(true);

        }
        //购买，布阵,升级
        bool t_unlocked = roleDataHandle.CheckRoleUnlock(OnshowRoleID);
        // The level-up cost comes from the current level's row, which is the same row
        // OnClickGrowUp charges.
        int costTypeId = table.ConfigDataT<RoleAttrData>.dataMap[curID].costID;
        int costValue = table.ConfigDataT<RoleAttrData>.dataMap[curID].costValue;

        // Locked role: only Buy is shown. Unlocked role: Deploy is shown if it is not deployed,
        // and both level buttons are shown until max level.
        BuyBtn.gameObject.SetActive(!t_unlocked);
        OnBoardBtn.gameObject.SetActive(OnshowRoleID != roleDataHandle.curRoleID && t_unlocked);
        GrowUpBtn.gameObject.SetActive(!roleDataHandle.CheckIsLevelMax(OnshowRoleID) && t_unlocked);

        t_sb.Length = 0;
        t_sb.AppendFormat("Image/CommonIcon/{0}", costTypeId);
        GrowUpCostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(t_sb.ToString()));
        GrowUpCostValue.SetText(costValue.ToString());

        GrowMaxBtn.gameObject.SetActive(!roleDataHandle.CheckIsLevelMax(OnshowRoleID) && t_unlocked);

        // The "in use" tag is shown only when the displayed role is the deployed one.
        UsingTag.SetActive(OnshowRoleID == roleDataHandle.curRoleID && t_unlocked);
    }


    /// <summary>
    /// Replaces the rendered model with either the displayed role or its changer (isRoleOnShow
    /// false). It plays the introduction voice only for the role itself and always stops any
    /// previous voice first.
    /// </summary>
    void RefresRoleShow()
    {
        GameCommand.StopBuyInforVoice();
         // Example: if OnshowRoleID is 2 and its changerId is 7, Switch shows model 7, and
         // pressing it again shows 2.
         int p_roleId = isRoleOnShow ? OnshowRoleID : table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].changerId;
        IdlesUnit.ClearIdles(-1.15f);
        changerAni = IdlesUnit.AddIdle(p_roleId, new Vector3(0, -0.27f, 0));
        if (changerAni != null)
        {
            changerAni.SetTrigger("ShowTrigger");
        }
        if (isRoleOnShow)
        {
            GameCommand.PlayBuyInfoVoice(OnshowRoleID);
        }
    }
    //### OnclickEvent
    void OnClickBuyRole(GameObject go)
    {
        // With a price, a confirm dialog shows the PropData tip name and the amount, and
        // confirming calls OnConfirmBuyRole. Without a price (costType 0), the single-character
        // gift UI opens instead.
        costTypeID = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;

        if (costTypeID != 0)
        {
            int costvalue = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
            StringBuilder t_sb = new StringBuilder();
            t_sb.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", table.ConfigDataT<PropData>.dataMap[costTypeID].tips, costvalue);
            TipData t_tipData = new TipData(EnumDataDef.TipType.ConfirmCancle, t_sb.ToString(), null, null);
            DLTipPanel t_tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(t_tipData);
            if (null != t_tipPanel)
            {
                t_tipPanel.Show();
            }
            t_tipPanel.OnTipConfirm = OnConfirmBuyRole;
        }
        else
        {
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
        }
    }
    //##OnconfirmBuyRoleEvent
    void OnConfirmBuyRole(GameObject go)
    {

        // Rereads the price from the table instead of using costTypeID. MinusProp reports whether
        // payment succeeded, and only then is the role granted and the reward panel shown.
        PlayerData t_playerData = DataCenter.Instance.PlayerData;
        int costId = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        int costValue = table.ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
        bool paid = t_playerData.MinusProp(costId, costValue);
        if (paid)
        {
            RoleDataHandle t_roleDataHandle = DataCenter.Instance.RoleDataHandle;
            // Both data objects are written back to DataCenter after changing them.
            t_playerData.AllAdd(OnshowRoleID, 0);
            DataCenter.Instance.RoleDataHandle = t_roleDataHandle;
            DataCenter.Instance.PlayerData = t_playerData;

            Dictionary<int, int> t_dict = new Dictionary<int, int>();
            t_dict.Add(OnshowRoleID, 1);
            // Shows the new role in the reward panel with quantity 1.
            GetPropContextInfo t_getContext = new GetPropContextInfo(t_dict, "Image/DailyPanel/", "TitleCongratulationsGet");
            DLGetPropPanel t_DLPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(t_getContext);
            if (null != t_DLPanel)
            {
                t_DLPanel.Show();
            }
        }
        else
        {
            Invoke("NoEnough2Pay", 0);
        }
    }
    void NoEnough2Pay()
    {

    }
    //##onMaxGrowEvent
    void OnClickGrowMax(GameObject go)
    {
        // Max-level purchase is delegated to SkillPanel. It receives the role, the effect node,
        // the effect prefab and its scale, and the payment happens there.
        PackagePaymentInfo pci = new PackagePaymentInfo();
        pci.OnshowRoleID = OnshowRoleID;
        pci.EffectNode1 = EffectNode1;
        pci.payAction = ShopTable.EIAPAction.FullLevel;
        pci.V3 = new Vector3(360, 360, 360);
        pci.EffectPath = "Prefabs/Effects/40080";
        SkillPanel t_SkillPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillPanel>(pci);
        if (null != t_SkillPanel)
        {
            t_SkillPanel.Show();
        }
    }
    //##onClickGrowUp
    void OnClickGrowUp(GameObject go)
    {
        // Charges the current level's cost, the same value shown on GrowUpBtn. On success, it
        // plays the effect, counts a role-upgrade task, adds one level and writes both data
        // objects back. If payment fails, nothing happens.
        RoleDataHandle t_roleDataHandle = DataCenter.Instance.RoleDataHandle;
        PlayerData t_playerData = DataCenter.Instance.PlayerData;

        int bindId = t_roleDataHandle.BindIdWithLevel(OnshowRoleID);
        int costId = table.ConfigDataT<RoleAttrData>.dataMap[bindId].costID;
        int costValue = table.ConfigDataT<RoleAttrData>.dataMap[bindId].costValue;

        bool paid = t_playerData.MinusProp(costId, costValue);
        if (paid)
        {
            MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40080", new Vector3(360, 360, 360));

            //Role 升级任务
            TaskLogic t_taskLogic = new TaskLogic();
            t_taskLogic.RoleUpdateCount();

            //Role数据相关
            t_roleDataHandle.AddRoleLevel(OnshowRoleID, 1);
            DataCenter.Instance.RoleDataHandle = t_roleDataHandle;
            DataCenter.Instance.PlayerData = t_playerData;


        }
    }
    //##OnclickOnBoard
    void OnClickOnBoard(GameObject go)
    {
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
        // Sets the displayed role as the deployed role; RefreshUI then hides OnBoardBtn and shows
        // UsingTag.
        roleDataHandle.curRoleID = OnshowRoleID;
        DataCenter.Instance.RoleDataHandle = roleDataHandle;
    }

    //##OnClickheadEvent
    void OnClickHead(UIHeadItem head)
    {
        // Unlike left and right, a head click keeps the current isRoleOnShow, so the changer form
        // stays shown if it was active.
        OnshowRoleID = head.charaId;
        RefresRoleShow();
        RefreshUI();
        PlayChangeCharaAni();
    }
    //##OnclickleftEvent
    void OnClickLeft(GameObject go)
    {
        for (int i = 0, len = RoleIdList.Count; i < len; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                // Wraps left: with RoleIdList [1, 2, 3], showing 1 moves to 3. If the displayed id
                // is not in the list, it stays unchanged.
                OnshowRoleID = i > 0 ? RoleIdList[i - 1] : RoleIdList[len - 1];
                break;
            }
        }
        isRoleOnShow = true;
        RefresRoleShow();
        RefreshUI();
        PlayChangeCharaAni();
    }
    //##onclickRightEvent
    void OnClickRight(GameObject go)
    {
        for (int i = 0, len = RoleIdList.Count; i < len; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                // Wraps right: with RoleIdList [1, 2, 3], showing 3 moves to 1.
                OnshowRoleID = i < (len - 1) ? RoleIdList[i + 1] : RoleIdList[0];
                break;
            }
        }
        isRoleOnShow = true;
        RefresRoleShow();
        RefreshUI();
        PlayChangeCharaAni();

    }
    //##onclickSwitch
    void OnClickSwitch(GameObject go)
    {
        // Only the model is redrawn, because the stats shown belong to OnshowRoleID in either
        // form.
        isRoleOnShow = !isRoleOnShow;
        RefresRoleShow();
    }

    void PlayChangeCharaAni()
    {
        PlayTweener(BoardTween);
    }

    protected override void OnHide()
    {
        base.OnHide();

        //清理遗留
        hpList.Clear();
        skillItemList.Clear();
        headList.Clear();
        GameCommand.StopBuyInforVoice();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();

        // Returns to PrePanel if one is set; otherwise it opens the rush-mode panel.
        if (PrePanel != null)
        {
            PrePanel.Show();
        }
        else
        {
            DLRushModPanel t_rushPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
            if (null != t_rushPanel)
            {
                t_rushPanel.Show();
            }
        }


        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.RoleDataHandle, OnRoleDataChange);
    }
    //##OnClickBackEvent
    void OnClickBack(GameObject go)
    {
        // Back does not hide the panel directly. It opens SkillPanel as a max-level offer with no
        // effect node, and Hide is passed as MaxUpGiftCallBack for SkillPanel to call. It also
        // sets the gift state to MaxLevelUpGift.
        RoleDataHandle t_RoleHandle = DataCenter.Instance.RoleDataHandle;
        int charLevel = t_RoleHandle.RoleLevelDic[OnshowRoleID];
        PackagePaymentInfo pci = new PackagePaymentInfo();
        pci.OnshowRoleID = OnshowRoleID;
        pci.EffectNode1 = null;
        pci.payAction = ShopTable.EIAPAction.FullLevel;
        pci.MaxUpGiftCallBack = Hide;
        SkillPanel t_SkillPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillPanel>(pci);
        if (null != t_SkillPanel)
        {
            t_SkillPanel.Show();
        }
        MonoSingleton<GiftManager>.Instance.giftState = EnumDataDef.GiftState.MaxLevelUpGift;
    }
    /// <summary>
    /// Starts guide step 12, pointing at GrowUpBtn, only when that step is not finished and
    /// GuideGroup[2] is nonzero.
    /// </summary>
    void CheckGuideStep()
    {
        if (!DataCenter.Instance.PlayerData.FinishedGuides.Contains((int)GuideDataHandler.GuideStep.UIGuide12))
        {
            if (DataCenter.Instance.PlayerData.GuideGroup[2] != 0)
            {
                GuidStep12GrowCharacter t_noob12 = new GuidStep12GrowCharacter(GrowUpBtn);
                GuideManager.Instance.StartGuide(t_noob12);
            }
        }
    }
    /// <summary>
    /// One head in the role row: it shows the head sprite for charaId, a lock icon while the role
    /// is locked, and a tag for the deployed role. It forwards its own click to onCkickHead.
    /// </summary>
    class UIHeadItem : UIButton
    {

        //data
        public HeadDelegate onCkickHead;

        //表头信息
        public int charaId;
        //UI组件
        UITweenRotation lockTween;
        UnityEngine.UI.LayoutElement _layoutElement;
        /// <summary>
        /// Null when the head object has no LayoutElement, and SetSize then does nothing.
        /// </summary>
        public LayoutElement layoutElement
        {
            get { return _layoutElement; }
            set { _layoutElement = value; }
        }
        GameObject Lock, OnselectTag;
        protected override void OnCreate()
        {
            base.OnCreate();
            Lock = transform.Find("Lock").gameObject;
            lockTween = Lock.GetComponent<UITweenRotation>();
            OnselectTag = transform.Find("OnselectTag").gameObject;
            layoutElement = transform.GetComponent<UnityEngine.UI.LayoutElement>();
            OnBindEventClick(BindHeadClick);

        }

        public void BindHeadClick(GameObject go)
        {
            //按钮事件
            if (onCkickHead != null)
            {
                onCkickHead(this);
            }
        }

        /// <summary>
        /// Sets the head's role id and head sprite. The lock and OnselectTag states are read live
        /// from RoleDataHandle on each call.
        /// </summary>
        public void SetHead(int id)
        {
            this.charaId = id;
            StringBuilder t_sb = new StringBuilder();
            t_sb.AppendFormat("Image/Head/{0}", id);
            SetSprit(ObjectLoader.GetSpriteBySpriteHolder(t_sb.ToString()));

            RoleDataHandle t_roleDataHandle = DataCenter.Instance.RoleDataHandle;

            Lock.SetActive(!t_roleDataHandle.CheckRoleUnlock(id));
            OnselectTag.SetActive(t_roleDataHandle.curRoleID == id);
        }

        /// <summary>
        /// Selected heads are 150×144 and play the lock tween; unselected heads are 116×111.
        /// </summary>
        public void SetSize(bool isSelected)
        {
            if (layoutElement == null) return;
            if (isSelected)
            {
                layoutElement.minWidth = 150;
                layoutElement.minHeight = 144;
                PlayTweener(lockTween);
            }
            else
            {
                layoutElement.minWidth = 116;
                layoutElement.minHeight = 111;


            }
        }

        public delegate void HeadDelegate(UIHeadItem head);


    }
    /// <summary>
    /// One skill icon on the score board; its description board is visible only while the icon is
    /// pressed.
    /// </summary>
    class UISkillItem : UIButton
    {
        public int skillId;

        //组件
        UIImage Icon, DecBoard;                     //技能Icon，提示板
        GameObject Lock;                            //解锁锁
        UIText SkillDec;                            //技能描述
        public UISkillItem() { }
        protected override void OnCreate()
        {
            base.OnCreate();

            Icon = GetElement<UIImage>("Icon");
            Lock = GetElement<UIImage>("Lock").gameObject;
            DecBoard = GetElement<UIImage>("SkillDec");
            SkillDec = GetElement<UIText>("SkillDec/Text");

            //技能框事件监听
            OnBindEventClick(OnClickSkill);
        }

        /// <summary>
        /// Loads the icon from the skill id and hides the whole item when no sprite is found.
        /// </summary>
        public void SetSkill(int id)
        {
            skillId = id;
            StringBuilder t_sb = new StringBuilder();
            t_sb.AppendFormat("Image/BattleSpacePanel/{0}", id);
            Sprite t_sp = ObjectLoader.GetSpriteBySpriteHolder(t_sb.ToString());

            if (t_sp == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                this.Icon.SetSprit(t_sp);
                gameObject.SetActive(true);
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            DecBoard.Hide();
        }

        /// <summary>
        /// The table tip is unescaped and used as a format string with lockLevel as {0}. For
        /// example, a tip "level {0}" with lockLevel 5 becomes "level 5".
        /// </summary>
        protected override void OnButtonDown()
        {
            base.OnButtonDown();
            StringBuilder t_sb = new StringBuilder();
            t_sb.AppendFormat(Regex.Unescape(table.ConfigDataT<RoleSkill>.dataMap[skillId].tips), table.ConfigDataT<RoleSkill>.dataMap[skillId].lockLevel);
            SkillDec.SetText(t_sb.ToString());
            DecBoard.Show();
        }

        /// <summary>
        /// The board is hidden on release and also when the pointer leaves, so it cannot stay open.
        /// </summary>
        protected override void OnButtonUp()
        {
            base.OnButtonUp();
            DecBoard.Hide();
        }

        protected override void OnExit()
        {
            base.OnExit();
            DecBoard.Hide();
        }

        /// <summary>
        /// Tints the icon as well as the button, so locked skills appear cyan.
        /// </summary>
        public override void SetColor(Color color)
        {
            base.SetColor(color);
            Icon.image.color = color;
        }

        public void SetLock(bool locked)
        {
            Lock.SetActive(locked);
        }

        void OnClickSkill(GameObject go)
        {

        }

    }


}
