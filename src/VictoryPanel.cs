/*
 * Runs the level victory screen. On show, it awards stars from the reached goals, keeps the best
 * star count and high score for the level, unlocks the next level and fills the goal, score and
 * coin texts. A side board renders a role picked at creation with its hearts, its level and a buy
 * button. A gift may open after the star animation, and while it is pending all buttons are hidden
 * until OnGiftFinished restores them and starts any tutorial step. OnShow and OnHide pair the
 * role-data watch and the render unit, and Hide resets the gift state for the next showing.
 */
using UnityEngine;
using UGUI;
using DG.Tweening;
using System.Text;
using System;
using System.Collections.Generic;
using EnumDataDef;
using System.Collections;

public class VictoryPanel : UIBoxBase
{
    private RenderIdleUnit idleUnit;
    private Animator charaAni;
    /// <summary>
    /// Written by OnGainBtn; OnConfirmBuyRole reads its own local copy from config instead.
    /// </summary>
    private int costTypeID;

    private UIButton GainBtn;
    private UIButton CloseBtn;
    private UIButton NextLvBtn;
    private UIButton ReplayBtn;

    /// <summary>
    /// Position tweens for the two boards, replayed from their start on every show by
    /// PlayJumpInAnimate.
    /// </summary>
    private UITweenPosition scoreBoardTween, modelBoardTween;

    private UIRawImage ModelRawImage;
    private UIText ScoreText;     //分数
    private UIText ValueLevel;    //价值等级
    private UIText HighScore;     //最高分
    private UIText CoinNum;       //获得金币数

    //这里存着随机的一个角色id
    private int onShowRoleID;
    /// <summary>
    /// Candidate roles for the side board, filled only in CahcheRandomRoleID and never cleared.
    /// </summary>
    private List<int> RoleIdList;

    private GameObject HeartImg;
    private UIText LevelTex;

    private List<UIStarItem> stars;

    //通关目标
    private GameObject victoryGoalItem;
    private int curGamePass;

    /// <summary>
    /// The gift this panel asks GiftManager to open after the star animation; Nagative means none,
    /// and Hide resets it to that.
    /// </summary>
    private GiftState giftState;

    protected override void OnCreate()
    {
        base.OnCreate();

        RoleIdList = new List<int>();
        stars = new List<UIStarItem>();

        ScoreText = GetElement<UIText>("ScoreBoard/ScoreText");
        ValueLevel = GetElement<UIText>("ScoreBoard/ValueLevel");
        HighScore = GetElement<UIText>("ScoreBoard/HighScore");
        CoinNum = GetElement<UIText>("ScoreBoard/CoinNum");

        scoreBoardTween = transform.Find("ScoreBoard").GetComponent(typeof(UITweenPosition)) as UITweenPosition;
        modelBoardTween = transform.Find("ModelBoard").GetComponent(typeof(UITweenPosition)) as UITweenPosition;

        ReplayBtn = GetElement<UIButton>("ScoreBoard/ReplayBtn");
        ReplayBtn.OnBindEventClick(OnReplay);

        NextLvBtn = GetElement<UIButton>("ScoreBoard/NextLvBtn");
        NextLvBtn.OnBindEventClick(OnNextBtn);

        GainBtn = GetElement<UIButton>("ModelBoard/GainBtn");
        GainBtn.OnBindEventClick(OnGainBtn);

        CloseBtn = GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(OnClose);

        ModelRawImage = GetElement<UIRawImage>("ModelBoard/Model");

        // victoryGoalItem and HeartImg are the source objects passed to AddElement in OnShow and
        // SetModelBoard.
        victoryGoalItem = transform.Find("ScoreBoard/GoalPad/GoalItem0").gameObject;

        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star1"));
        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star2"));
        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star3"));

        HeartImg = transform.Find("ModelBoard/HpGrid/HeartImg0").gameObject;
        LevelTex = GetElement<UIText>("ModelBoard/LevelTex");

        // The side-board role is picked once per panel instance, so it stays the same each time
        // the panel is shown again.
        CahcheRandomRoleID();
    }

    /// <summary>
    /// Called by BindingWatcher when role data changes while the panel is shown. The buy button
    /// hides as soon as the shown role becomes unlocked, for example after a purchase.
    /// </summary>
    private void OnCharaDataUpdate(object Parameter)
    {
        bool isUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID);
        if (isUnlock)
        {
            GainBtn.Hide();
        }
        else
        {
            GainBtn.Show();
        }
    }

    //还没解锁
    private void CahcheRandomRoleID()
    {
        // Skips the role in use and every unlocked role. If none remain, the role in use is shown
        // instead.
        int curUsedRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        foreach (var item in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            bool isUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(item.Key);
            if (item.Key == curUsedRoleID || isUnlock)
            {
                continue;
            }
            RoleIdList.Add(item.Key);
        }

        if (RoleIdList.Count > 0)
        {
            // Unity's int Range excludes the max, so with three candidates the index is 0, 1 or 2.
            var index = UnityEngine.Random.Range(0, RoleIdList.Count);
            onShowRoleID = RoleIdList[index];
        }
        else
        {
            onShowRoleID = curUsedRoleID;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Paired with UnWatch in OnHide, so the callback runs only while the panel is visible.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.RoleDataHandle, OnCharaDataUpdate);

        var passData = DataCenter.Instance.PassData;
        curGamePass = passData.curGamePass;

        GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();
        // A fresh render unit is made on each show and released in OnHide.
        idleUnit = new RenderIdleUnit(ModelRawImage);

        SetModelBoard();

        //这里红包可以领取的时候不再随机普通红包
        if (MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinBronzeGift &&
              MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinGoldGift &&
                MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinSilverGift
                && MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinUnFreeGift)
        {
            // A stored star count of 0 marks a level never cleared. This value must be read before
            // the star count below overwrites it.
            GameData.Instance.IsFirsWin = passData.PassInfo[passData.curGamePass] == 0;

            // A first win always gets a bronze gift. Otherwise a gift appears only when the
            // level's starAward[3] config is non-zero. Either way, the buttons stay hidden until
            // OnGiftFinished.
            if (GameData.Instance.IsFirsWin)
            {
                giftState = GiftState.PassWinBronzeGift;
                //弹出红包时隐藏抽奖按钮
                ShowHideButtons(false);
            }
            else if (ConfigDataT<PassData>.dataMap[passData.curGamePass].starAward[3] != 0)//非首通时按配置弹出红包
            {
                giftState = GiftState.PassWinUnFreeGift;
                ShowHideButtons(false);
            }
        }

        //根据通过的目标数给关卡赋值
        var roleHandle = DataCenter.Instance.RoleDataHandle;
        int roleAttrID = roleHandle.BindIdWithLevel(roleHandle.curRoleID);//在表里面 能匹配到具体id的数据
        // One star is given for clearing, plus one per reached goal. With two goals needed and
        // both reached, star is 3.
        int star = 1;
        for (int i = 0; i < GameData.Instance.goalsInneed.Count; i++)
        {
            if (GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[i]))
            {
                star += 1;
            }
        }
        // Only an improvement is stored, so a replay with fewer stars keeps the best result.
        if (star > passData.PassInfo[passData.curGamePass])
        {
            passData.PassInfo[passData.curGamePass] = star;
        }

        TaskLogic curTask = new TaskLogic();
        curTask.ScoreCount(star);

        // The next level unlocks only when the level just cleared is the newest unlocked one and
        // not the last. Its star entry is set to 0, which makes its first clear count as a first
        // win.
        if (passData.curUnlockPass == passData.curGamePass && passData.curGamePass < passData.MaxPassCount)
        {
            passData.curUnlockPass += 1;      //解锁下一关
            passData.PassInfo[passData.curUnlockPass] = 0;
            DataCenter.Instance.PassData = passData;
        }

        //通关目标赋值
        for (int i = 0; i < 3; i++)
        {
            // Row 0 is the sample object. Rows 1 and 2 show goalsInneed[0] and [1] with the star2
            // and star3 texts, so the level is expected to have at least two goals.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("GoalItem{0}", i);
            VictoryGoalItem goalItem = AddElement<VictoryGoalItem>(victoryGoalItem, stringBuilder.ToString());
            if (i == 0)
                goalItem.IsSample = true;
            if (i == 1)
            {
                goalItem.SetGoalReach(GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[0]));
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[passData.curGamePass].star2Content);
            }
            else if (i == 2)
            {
                goalItem.SetGoalReach(GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[1]));
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[passData.curGamePass].star3Content);
            }
        }

        //分数计算
        float scoreAdd = ConfigDataT<RoleAttrData>.dataMap[roleAttrID].scoreAdd / 100f + 1;
        // scoreAdd is a percent bonus: 20 gives a factor of 1.2, so a raw 500 becomes 600,
        // truncated by the int cast. Stats come from roleAttrID, the in-use role's level-bound id,
        // not the side-board role.
        int score = (int)(GameData.Instance.CurScore * scoreAdd);
        //每关通过之后都有一个最高分
        if (score > passData.HighScores[passData.curGamePass - 1])
        {
            // HighScores is indexed from 0 by curGamePass - 1, while PassInfo uses curGamePass
            // directly.
            passData.HighScores[passData.curGamePass - 1] = score;
            DataCenter.Instance.PassData = passData;
        }
        ScoreText.SetText(score.ToString());
        //最高分赋值
        StringBuilder highStringBuilder = new StringBuilder();
        // Read after the update, so a new record shows as both the score and the high score.
        highStringBuilder.AppendFormat("最高分: <color=#FFFF00>{0}</color>", passData.HighScores[passData.curGamePass - 1]);
        HighScore.SetText(highStringBuilder.ToString());

        StringBuilder coinStringBuilder = new StringBuilder();
        float goldAdd = ConfigDataT<RoleAttrData>.dataMap[roleAttrID].goldAdd / 100f + 1;
        int passReward = ConfigDataT<PassData>.dataMap[passData.curGamePass].passRewards;   //每一关通过之后的奖励金币
        // Same percent rule as the score: passRewards 100 with goldAdd 50 gives 150 coins. In this
        // method the value is only written to the coin text.
        int gold = (int)(passReward * goldAdd);
        coinStringBuilder.AppendFormat("金币： <color=#FFFF00>{0}</color>", gold);
        CoinNum.SetText(coinStringBuilder.ToString());

        PlayJumpInAnimate();

        // Started by name, so OnHide can stop it with the same string.
        StartCoroutine("PlayStarsAni");
    }

    private void CheckGuideStep()
    {
        // Because of the else-if chain, at most one of the first four steps starts, while the
        // fifth is checked on its own. Each step needs its GuideGroup entry to be 0 and the level
        // number to match.
        if (DataCenter.Instance.PlayerData.GuideGroup[1] == 0 && curGamePass == 1)
        {
            var step = new GuidStep6NextPass(NextLvBtn);
            GuideManager.Instance.StartGuide(step);
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[2] == 0 && curGamePass == 2)
        {
            var step = new GuidStep9CloseSeconPass(CloseBtn);
            GuideManager.Instance.StartGuide(step);
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[3] == 0 && curGamePass == 3)
        {
            var step = new GuidStep13CloseThirdPass(CloseBtn);
            GuideManager.Instance.StartGuide(step);
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[4] == 0 && curGamePass == 4)
        {
            var step = new GuidStep17Close4thPass(CloseBtn);
            GuideManager.Instance.StartGuide(step);
        }
        if (DataCenter.Instance.PlayerData.GuideGroup[5] == 0 && curGamePass == 5)
        {
            var step = new GuidStep20Close5thPass(CloseBtn);
            GuideManager.Instance.StartGuide(step);
        }
    }

    #region 右边小框内容
    private void SetModelBoard()
    {
        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
        // Uses onShowRoleID, the picked role, unlike the score code in OnShow, which uses the role
        // in use.
        bool isUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID);
        if (isUnlock)
        {
            GainBtn.Hide();
        }
        else
        {
            GainBtn.Show();
        }

        // initialHp comes from the level-bound attribute row and maxHp from the base role row.
        // With maxHp 5 and initialHp 3, three hearts are white and two are cyan.
        int initialHp = ConfigDataT<RoleAttrData>.dataMap[roleDataHandle.BindIdWithLevel(onShowRoleID)].initialHp;
        int maxHp = ConfigDataT<RoleData>.dataMap[onShowRoleID].maxHp;
        int maxLv = ConfigDataT<RoleData>.dataMap[onShowRoleID].maxGrde;
        int level = roleDataHandle.RoleLevelDic[onShowRoleID];

        charaAni = idleUnit.AddIdle(onShowRoleID, new Vector3(0, 0, 0));
        // ShowTrigger is set only when AddIdle returns an Animator.
        if (charaAni != null)
        {
            charaAni.SetTrigger("ShowTrigger");
        }

        for (int i = 0; i < maxHp; i++)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("HeartImg{0}", i);
            UIImage heartImg = AddElement<UIImage>(HeartImg, stringBuilder.ToString());

            if (i == 0)
                heartImg.IsSample = true;
            heartImg.SetColor(i < initialHp ? Color.white : Color.cyan);
        }
        StringBuilder stringBuilderLv = new StringBuilder();
        stringBuilderLv.AppendFormat("{0}/{1}", level, maxLv);
        LevelTex.SetText(stringBuilderLv.ToString());
    }
    #endregion

    private IEnumerator PlayStarsAni()
    {
        // Yields one frame, so the stars appear on the frame after OnShow.
        yield return null;
        stars[0].Show();
        int cnt = 0;
        for (int i = 0; i < GameData.Instance.goalsInneed.Count; i++)
        {
            if (GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[i]))
            {
                cnt++;
            }
        }
        // stars[0] always shows for clearing, and stars[i] shows when at least i goals were
        // reached, matching the star count saved in OnShow.
        for (int i = 1; i < stars.Count; i++)
        {
            if (i <= cnt)
            {
                stars[i].Show();
            }
        }
        // The gift opens 1.4 seconds after the stars. OnGiftFinished is registered as
        // GiftManager's open-over callback before the state changes.
        yield return new UnityEngine.WaitForSeconds(1.4f);
        if (giftState != GiftState.Nagative)
        {
            MonoSingleton<GiftManager>.Instance.GiftOpenOverCallBack = OnGiftFinished;
            MonoSingleton<GiftManager>.Instance.ChangeGiftState(giftState);
        }
    }

    #region 按钮优化

    //“再来一次”按钮
    private void OnReplay(GameObject go)
    {
    }

    private void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }

    //“继续”按钮
    private void OnClose(GameObject go)
    {
        // Hide resets the gift state before the game switches to the main state.
        Hide();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    private void OnNextBtn(GameObject go)
    {
        Hide();
    }

    private void OnGainBtn(GameObject go)
    {
        //解锁要多少糖果
        costTypeID = ConfigDataT<RoleData>.dataMap[onShowRoleID].costType;
        // A non-zero cost type means the role is bought with that prop after a confirm dialog. A
        // zero cost type routes to the single-character gift UI instead.
        if (costTypeID != 0)
        {
            int costValue = ConfigDataT<RoleData>.dataMap[onShowRoleID].costValue;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", ConfigDataT<PropData>.dataMap[costTypeID].tips, costValue);
            DLTipPanel tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(new TipData(EnumDataDef.TipType.ConfirmCancle, stringBuilder.ToString(), null, null));
            if (null != tipPanel)
            {
                tipPanel.Show();
            }

            tipPanel.OnTipConfirm = OnConfirmBuyRole;
        }
        else
        {       //否则就是购买
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(onShowRoleID);
        }

    }

    /// <summary>
    /// 确定购买角色
    /// </summary>
    private void OnConfirmBuyRole(GameObject go)
    {
        PlayerData PlayerData = DataCenter.Instance.PlayerData;

        // The cost is re-read from config rather than taken from the costTypeID field.
        int costTypeID = ConfigDataT<RoleData>.dataMap[onShowRoleID].costType;
        int costValue = ConfigDataT<RoleData>.dataMap[onShowRoleID].costValue;
        // MinusProp's result gates the purchase. On success, the role is added through AllAdd and
        // both data objects are assigned back to DataCenter. On failure, NoEnough2Pay is invoked
        // with zero delay.
        if (PlayerData.MinusProp(costTypeID, costValue))
        {
            RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;
            PlayerData.AllAdd(onShowRoleID, 0);

            DataCenter.Instance.RoleDataHandle = roleDataHandle;
            DataCenter.Instance.PlayerData = PlayerData;

            GainBtn.Hide();

            Dictionary<int, int> getContext = new Dictionary<int, int>();
            // The reward panel lists the bought role with a count of 1.
            getContext.Add(onShowRoleID, 1);
            GetPropContextInfo info = new GetPropContextInfo(getContext, "Image/DailyPanel/", "TitleCongratulationsGet");

            DLGetPropPanel getPropPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(info);
            if (null != getPropPanel)
            {
                getPropPanel.Show();
            }
        }
        else
        {
            Invoke("NoEnough2Pay", 0);
        }
    }

    private void NoEnough2Pay()
    {

    }
    #endregion

    protected override void OnHide()
    {
        base.OnHide();

        // Stopping the star coroutine keeps a hidden panel from opening a gift later. All stars
        // are hidden so the next show starts from none.
        StopCoroutine("PlayStarsAni");
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].Hide();
        }
        // Releases the unit created in OnShow.
        idleUnit.ReleaseSourse();

        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.RoleDataHandle, OnCharaDataUpdate);

    }

    public override void Hide()
    {
        base.Hide();
        //点关闭的时候下次显示重置状态
        giftState = GiftState.Nagative;
        // GiftManager's state is cleared too, since OnShow checks it to decide whether a pass-win
        // gift is already pending.
        MonoSingleton<GiftManager>.Instance.giftState = GiftState.Nagative;
    }

    private void PlayJumpInAnimate()
    {
        // Each tween is reset before it plays forward, so the boards slide in from their start on
        // every show.
        scoreBoardTween.ResetToBeginning();
        scoreBoardTween.PlayForward();

        modelBoardTween.ResetToBeginning();
        modelBoardTween.PlayForward();
    }

    public override void OnGiftFinished()
    {
        base.OnGiftFinished();
        // Runs once the gift is over: the buttons return and any tutorial step for this level
        // starts.
        ShowHideButtons(true);
        CheckGuideStep();
    }

    private void ShowHideButtons(bool isShow = false)
    {
        // With isShow false, every button is hidden. With true, the replay, next and close buttons
        // appear, and the buy button appears only while the shown role is still locked.
        bool isUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID);
        if (isShow && !isUnlock)
        {
            GainBtn.Show();
        }
        else
        {
            GainBtn.Hide();
        }

        ReplayBtn.gameObject.SetActive(isShow);
        NextLvBtn.gameObject.SetActive(isShow);
        CloseBtn.gameObject.SetActive(isShow);
    }

}
