/*
 * Pet screen that browses the pet ids held in Pets, one at a time. OnShow opens CommonPanel,
 * builds a render unit for the pet preview, adds one sign marker per pet and refreshes the UI. It
 * also subscribes to PetDataHandle changes so later data edits refresh it again, and fires a
 * one-time gift and a growth guide when their flags allow. Previous and next buttons move
 * onShowPetID through Pets with wrap-around. OnHide undoes the subscription and render unit and
 * reopens the previous panel or DLRushModPanel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UGUI;
public partial class PetPanel : UIBoxBase
{
	/// <summary>
	/// Holds a pet id, not an index, and the previous and next handlers search Pets for it.
	/// </summary>
	int onShowPetID;
	List<int> Pets;
    RenderIdleUnit IdlesUnit;
    Animator petAni;

    UIText NameTex;
    UIText LevelTex;
    Slider ExpNeed;
    Text ExpValueText;
    GameObject UsingTag;
    GameObject PreferingTag;
    GameObject LvStar;
    GameObject SkillItem;
    GameObject SignItem;

    Transform FoodList;
    GameObject FoodItem;
    Dictionary<int, PetFood> petFoods;
    List<UIImage> starsList;
    List<UIPetSkill> petSkillList;
    List<PetFood> petFoodList;
    List<UISignItem> signsList;

    //未购买时显示
    UIButton BuyPetBtn;
    UIElement BuyPetCost;
    UIImage BuyCostType;
    UIText BuyCostValue;

    UIButton OnBoardBtn;

    UITweenPosition BoardTween;

    UIRawImage PetRawImage;

    UIButton IncreacingBtn;
    Transform EffectNode1;
    Transform EffectNode2;
    Transform EffectNode3;

    protected override void OnCreate() {
        petFoods = new Dictionary<int, PetFood>();
        Pets = new List<int>();
        starsList = new List<UIImage>();
        petSkillList = new List<UIPetSkill>();
        petFoodList = new List<PetFood>();
        signsList = new List<UISignItem>();
    }

    void OnPetDataChange(object data) {
        RefreshUI();
    }

    protected override void OnShow()
    {
        base.OnShow();

        CommonPanel NewUIBox = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (null != NewUIBox) {
            NewUIBox.Show();
        }

        IdlesUnit = new RenderIdleUnit(PetRawImage);
        // A smaller orthographic size shows a smaller area, so the pet appears larger in the raw
        // image.
        IdlesUnit.pRenderTexObj.pCameraOrthographicSize = 0.8f;


        // Cleared here rather than in OnHide. The markers are rebuilt from the template on each
        // show, named SignItem0, SignItem1 and so on.
        signsList.Clear();
        for (int i = 0; i < Pets.Count; i++) {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SignItem{0}", i);
            UISignItem Item = AddElement<UISignItem>(SignItem, sb.ToString());
            signsList.Add(Item);
        }
        RefreshUI();
        // Paired with UnWatch in OnHide so a hidden panel stops refreshing on pet data changes.
        BindingWatcher.Instance.Watch(BindingDataBase.ClassType.PetDataHandle, OnPetDataChange);

        //每天打开宠物界面时礼包
        if (DataCenter.Instance.PlayerData.IsFirstOpenPetUI) {
            // The finish callback is set before the gift is requested. The flag is cleared
            // afterwards, so only an open made while it is set gets the gift.
            MonoSingleton<GiftManager>.Instance.GiftOpenOverCallBack = OnGiftFinished;
            MonoSingleton<GiftManager>.Instance.PetUIFirstOpenGift();
            DataCenter.Instance.PlayerData.IsFirstOpenPetUI = false;
        }

        CheckGuideStep();
    }

    #region 初始化完整动画UI数据
    void RefreshUI()
    {

    }

    /// <summary>
    /// Waits 3 seconds, then 13 before each trigger, so the first show animation plays at 16
    /// seconds and then every 13 seconds. A null animator skips the trigger but keeps the loop
    /// running.
    /// </summary>
    IEnumerator LoopPetAni() {
        yield return new WaitForSeconds(3);
        while (true) {
            yield return new WaitForSeconds(13);
            if (null != petAni) {
                petAni.SetTrigger("ShowTrigger");
            }
        }
    }

    void SetLeveProcess() {
    }
    void SetSkills() {
    }

    #endregion
    #region 初始化食物列表
    void InitFoodList() {
    }

    void RefreshFood() {
    }
    #endregion

    void OnClickOnBoard(GameObject go)
    {
    }

    void OnClickFood(int foodID)
    {
    }

    void OnClickPrePet(GameObject go)
    {
        for (int i = 0, length = Pets.Count; i < length; i++)
        {
            if (onShowPetID == Pets[i])
            {
                // Moving back from the first pet wraps to the last. With Pets 4, 7, 9 and pet 4
                // shown, pet 9 becomes shown. An id not in Pets stays unchanged.
                onShowPetID = i == 0 ? Pets[length - 1] : Pets[i - 1];
                break;
            }
        }
        RefreshUI();
        PlayTweener(BoardTween);
    }

    void OnClickNextPet(GameObject go)
    {
        for (int i = 0, length = Pets.Count; i < length; i++)
        {
            if (onShowPetID == Pets[i])
            {
                // Moving forward from the last pet wraps to the first, so 9 goes back to 4.
                onShowPetID = i == length - 1 ? Pets[0] : Pets[i + 1];
                break;
            }
        }
        RefreshUI();
        PlayTweener(BoardTween);
    }

    private class UIPetSkill : UIButton
    {
        public int skillID;
        GameObject Lock;
        UIImage SkillDec;
        UIText SkillDecTex;
        protected override void OnCreate()
        {
            base.OnCreate();
            Lock = transform.Find("Lock").gameObject;
            SkillDec = GetElement<UIImage>("SkillDec");
            SkillDecTex = GetElement<UIText>("SkillDec/Text");
        }
        public void SetSkill(int id, bool lockState, int unlockLv)
        {
            skillID = id;
            StringBuilder sb = new StringBuilder(32);
            sb.Length = 0;
            sb.AppendFormat("Image/PetPanel/{0}", skillID);
            SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));

            // A lockState of true means usable, so the lock icon hides and the tint is white. A
            // value of false shows the lock and tints cyan.
            Lock.SetActive(!lockState);
            SetColor(lockState ? Color.white : Color.cyan);
            OnBindEventClick(OnClickPetSkill);
            gameObject.SetActive(true);
        }
        public void SetDscTex(string dsc)
        {
            SkillDecTex.SetText(dsc);
        }

        /// <summary>
        /// The description popup is visible only while pressed, and it hides on release or when the
        /// pointer leaves.
        /// </summary>
        protected override void OnButtonDown()
        {
            base.OnButtonDown();
            SkillDec.Show();
        }
        protected override void OnExit()
        {
            base.OnExit();
            SkillDec.Hide();
        }
        protected override void OnButtonUp()
        {
            base.OnButtonUp();
            SkillDec.Hide();
        }
        void OnClickPetSkill(GameObject go)
        {
        }
    }

    void OnClickBuy(GameObject go) {
    }

    void UnlockPet() {
    }

    private class UISignItem : UIElement
    {
        GameObject Sign;
        protected override void OnCreate()
        {
            base.OnCreate();
            Sign = transform.Find("Sign").gameObject;
        }

        public void SetSign(bool flag)
        {
            Sign.SetActive(flag);
        }
    }

    /// <summary>
    /// 检查新手引导步骤
    /// </summary>
    void CheckGuideStep()
    {
        // The growth guide starts only when guide group 4 is finished and group 5 is not.
        if (DataCenter.Instance.PlayerData.GuideGroup[4] != 0 &&
            DataCenter.Instance.PlayerData.GuideGroup[5] == 0)
        {
            GuidStep19GrowPet guideGrow = new GuidStep19GrowPet(IncreacingBtn);
            GuideManager.Instance.StartGuide(guideGrow);
        }
    }

    void OnClickBack(GameObject go)
    {
        Hide();
    }

    protected override void OnHide()
    {
        base.OnHide();
        CommonPanel overly = GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        petFoodList.Clear();
        petSkillList.Clear();
        starsList.Clear();
        // Returns to the panel that opened this one if there is one, otherwise to DLRushModPanel.
        if(null != prePanel) {
            prePanel.Show();
        } else {
            DLRushModPanel NewUIBox = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
            if (null != NewUIBox) {
                NewUIBox.Show();
            }
        }

        IdlesUnit.ReleaseSourse();
        BindingWatcher.Instance.UnWatch(BindingDataBase.ClassType.PetDataHandle, OnPetDataChange);
    }
}
