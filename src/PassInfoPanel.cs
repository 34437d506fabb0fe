/*
 * Shows the detail screen for the current game pass and the currently selected role. OnCreate
 * looks up the buttons, text fields, three star objects and the guide finger once. OnShow then
 * reads pass and role data from DataCenter, fills the goal list, score, rank and stars, renders
 * the role's idle animation into a raw image and opens the shared CommonPanel. The render unit
 * made in OnShow is released in OnHide, so the two must run in pairs. Leaving through the role
 * button hides this panel and opens CharacterPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
public class PassInfoPanel : UIBoxBase {
    int curPassID;
    int OnshowRoleID;

    UIImage GoalItem;
    UIText HighScore;
    UIText CurLvRange;

    UIText ScorIncValue;
    UIText GoldIncValue;

    UIButton StartBtn;
    RenderIdleUnit IdlesUnit;
    Animator charaAni;
    Animator petAni;
    UIRawImage IdleRawImg;

    List<GameObject> stars;

    Transform Finger;
    #region 初始化接口
    protected override void OnCreate() {
        base.OnCreate();
        stars = new List<GameObject>();
        GetElement<UIButton>("BackBtn").OnBindEventClick(OnBack);

        StartBtn = GetElement<UIButton>("DetailBoard/StartBtn");
        StartBtn.OnBindEventClick(OnStartGame);

        GoalItem = GetElement<UIImage>("DetailBoard/Goals/GoalItem0");
        IdleRawImg = GetElement<UIRawImage>("IdleBoard/Idle");

        HighScore = GetElement<UIText>("DetailBoard/HighScore/Text");
        CurLvRange = GetElement<UIText>("DetailBoard/CurLvRange/Text");
        ScorIncValue = GetElement<UIText>("IdleBoard/PowerUp/ScorIncValue");
        GoldIncValue = GetElement<UIText>("IdleBoard/PowerUp/GoldIncValue");

        GetElement<UIButton>("IdleBoard/RoleBtn").OnBindEventClick(OnClickRole);
        GetElement<UIButton>("IdleBoard/PetBtn").OnBindEventClick(OnClickPet);

        Transform detailBoard = transform.Find("DetailBoard");
        stars.Add(detailBoard.Find("Star1").gameObject);
        stars.Add(detailBoard.Find("Star2").gameObject);
        stars.Add(detailBoard.Find("Star3").gameObject);

        Finger = transform.Find("Finger");
    }
    #endregion
    #region 事件实现
    protected override void OnShow() {
        base.OnShow();
        Finger.gameObject.SetActive(true);
        // The finger is switched on first and hidden only when a guide starts. Guide group 2 still
        // at zero starts the second-pass guide. Otherwise, group 3 done with group 4 still at zero
        // starts the fourth-pass guide. Any other combination leaves the finger visible.
        if (DataCenter.Instance.PlayerData.GuideGroup[2] == 0) {
            Finger.gameObject.SetActive(false);
            GuidStep8StartSecondPass GuideStepStartsSecondPass = new GuidStep8StartSecondPass(StartBtn);
            GuideManager.Instance.StartGuide(GuideStepStartsSecondPass);
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[3] != 0 && DataCenter.Instance.PlayerData.GuideGroup[4] == 0) {
            Finger.gameObject.SetActive(false);
            GuidStep16Start4thPass guideStart4thPass = new GuidStep16Start4thPass(StartBtn);
            GuideManager.Instance.StartGuide(guideStart4thPass);
        }





        PassDataHandle PassData = DataCenter.Instance.PassData;
        RoleDataHandle RoleData = DataCenter.Instance.RoleDataHandle;
        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        curPassID = DataCenter.Instance.PassData.curGamePass;

        List<int> gameMode = new List<int>();
        // Only the keys of the pass's gameMode map are used. Their count decides how many goal
        // rows are cloned from the GoalItem template, named GoalItem0, GoalItem1 and so on.
        foreach (KeyValuePair<int, int> item in ConfigDataT<global::PassData>.dataMap[curPassID].gameMode) {
            gameMode.Add(item.Key);
        }
        for (int index = 0, count = gameMode.Count; index < count; index++) {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("GoalItem{0}", index);
            GoalItem Item = AddElement<GoalItem>(GoalItem.gameObject, sb.ToString());
            // Only rows 1 and 2 get text, from star2Content and star3Content. Row 0 and any row
            // past 2 keep the template's content.
            if (index == 1) {
                Item.SetInfo(ConfigDataT<global::PassData>.dataMap[curPassID].star2Content);
            }else if (index == 2) {
                Item.SetInfo(ConfigDataT<global::PassData>.dataMap[curPassID].star3Content);
            }
        }


        // HighScores and Rank are read at curGamePass - 1, so pass 1 uses element 0, while
        // PassInfo below is indexed by curGamePass itself.
        HighScore.SetText(PassData.HighScores[PassData.curGamePass - 1].ToString());
        CurLvRange.SetText(PassData.Rank[PassData.curGamePass - 1].ToString());
        for (int j = 0; j < stars.Count; j++) {
            // A star shows when the stored value exceeds its index, so a value of 2 lights stars 0
            // and 1 and hides star 2.
            stars[j].SetActive(PassData.PassInfo[PassData.curGamePass] > j);
        }

        IdlesUnit = new RenderIdleUnit(IdleRawImg);
        charaAni = IdlesUnit.AddIdle(OnshowRoleID, new Vector3(0.43f, -0.35f));
        if (charaAni != null) {
            charaAni.SetTrigger("ShowTrigger");
        }

        int onshowBindId = RoleData.BindIdWithLevel(OnshowRoleID);
        // The level-bound id keys RoleAttrData, and the float bonuses are cast to int, so 12.7
        // shows as 12.
        int onshowIncScore = (int)ConfigDataT<RoleAttrData>.dataMap[onshowBindId].scoreAdd;
        int onshowIncGold = (int)ConfigDataT<RoleAttrData>.dataMap[onshowBindId].goldAdd;
        ScorIncValue.SetText(onshowIncScore.ToString());
        GoldIncValue.SetText(onshowIncGold.ToString());

        CommonPanel NewUIBox = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (null != NewUIBox) {
            NewUIBox.Show();
        }

    }
    #endregion

    #region Buttons回调
    /**
     * 返回游戏界面
     */
    void OnBack(GameObject go) {
        Hide();
    }

    void OnStartGame(GameObject go)
    {
    }


    void OnGameInsideQuitConfirm(GameObject go) {
        EnergyManager.Instance.EnergyPackageShow();
    }

    void refreshUI() {
    }

    void OnClickPet(GameObject go) {
    }

    void OnClickRole(GameObject go) {
        Hide();
        // This panel is passed as the second argument when CharacterPanel is created.
        CharacterPanel NewUIBox = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, this);
        if (null != NewUIBox) {
            NewUIBox.Show();
        }
    }
    #endregion

    protected override void OnHide()
    {
        base.OnHide();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        // Frees the render unit built in OnShow.
        IdlesUnit.ReleaseSourse();
    }
}
