/*
 * Runs a tabbed activity panel with five tab buttons, each paired with a content page under
 * Tab/ImgList. The tab matching onShowPage is highlighted and its page shown, and every other pair
 * is turned off. Page one holds a spinning plate whose cells are filled from DL1ActivityData, page
 * two builds shop rows from DL2ActivityData by cloning a template row, and page three takes a code
 * in an input field. onShowPage comes from SetStateData and is applied by RefreshUI at the end of
 * OnShow or after a tab click. While isInAction is true, clicks in BtnClick, OnPageClick and
 * OnBuyGoodsSuceess are refused; the flag is set when a pointer spin starts and cleared by the
 * result coroutines and by OnShow and OnHide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UGUI;

public class DLActiviyPanel : UIBoxBase
{

    /// <summary>
    /// Format pattern whose {0} takes an image name under the panel's own image folder.
    /// </summary>
    private const string ActivityImagesPath = "Image/DLActiviyPanel/{0}";
    /// <summary>
    /// Tab buttons found under Tab/ButtonList; the order they are added to BtnPages decides which
    /// page each one controls.
    /// </summary>
    UIButtonDot2 Btn01;
    UIButtonDot2 Btn02;
    UIButtonDot2 Btn03;
    UIButtonDot2 Btn04;
    UIButtonDot2 Btn05;

    /// <summary>
    /// Page roots under Tab/ImgList, matched by index with Btn01..Btn05 through ImgPages.
    /// </summary>
    Transform Tf01;
    Transform Tf02;
    Transform Tf03;
    Transform Tf04;
    Transform Tf05;


    UIButton CloseBtn;


    /// <summary>
    /// The selected page. SetPagesBtn compares it with i + 1, so an enum value of 1 selects index 0
    /// in BtnPages and ImgPages.
    /// </summary>
    private EnumDataDef.DLActivityPage onShowPage { get; set; }

    /// <summary>
    /// Both lists are filled in OnCreate in the same order, so index i in each refers to the same
    /// tab.
    /// </summary>
    private List<UIButtonDot2> BtnPages = new List<UIButtonDot2>();  /*ButtonXA*/
    private List<Transform> ImgPages = new List<Transform>(); /*【ImgList】 下面节点*/

    bool isInAction = false; /*判定，如果正在播放动画中，则不允许一些操作发生*/

    /// <summary>
    /// Every child is looked up once by a fixed path relative to this panel, so renaming or moving
    /// a node in the prefab breaks the matching lookup here. Tabs 4 and 5 get click handlers but
    /// start inactive.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        CloseBtn = this.GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(BtnClick);

        Btn01 = this.GetElement<UIButtonDot2>("Tab/ButtonList/Btn01");
        Btn01.OnBindEventClick(OnPageClick);

        Btn02 = this.GetElement<UIButtonDot2>("Tab/ButtonList/Btn02");
        Btn02.OnBindEventClick(OnPageClick);

        Btn03 = this.GetElement<UIButtonDot2>("Tab/ButtonList/Btn03");
        Btn03.OnBindEventClick(OnPageClick);

        Btn04 = this.GetElement<UIButtonDot2>("Tab/ButtonList/Btn04");
        Btn04.OnBindEventClick(OnPageClick);
        Btn04.gameObject.SetActive(false);

        Btn05 = this.GetElement<UIButtonDot2>("Tab/ButtonList/Btn05");
        Btn05.OnBindEventClick(OnPageClick);
        Btn05.gameObject.SetActive(false);

        BtnPages.Add(Btn01);
        BtnPages.Add(Btn02);
        BtnPages.Add(Btn03);
        BtnPages.Add(Btn04);
        BtnPages.Add(Btn05);

        Tf01 = transform.Find("Tab/ImgList/Act01");
        Tf02 = transform.Find("Tab/ImgList/Act02");
        Tf03 = transform.Find("Tab/ImgList/Act03");
        Tf04 = transform.Find("Tab/ImgList/Act04");
        Tf05 = transform.Find("Tab/ImgList/Act05");

        ImgPages.Add(Tf01);
        ImgPages.Add(Tf02);
        ImgPages.Add(Tf03);
        ImgPages.Add(Tf04);
        ImgPages.Add(Tf05);

        Act01_Effect = transform.Find("Tab/ImgList/Act01/RoundPlate/Bg/UI_10024");
        Act01_Consume = GetElement<UIText>("Tab/ImgList/Act01/RoundPlate/PointerInfo/Num");
        // The cost text is set only here, once per creation, from DLGameGlobalData.
        Act01_Consume.SetText(SingletonNoMono<DLGameGlobalData>.Instance.dl1ActivityDiamond.ToString());
        Act01_Sure = GetElement<UIButton>("Tab/ImgList/Act01/RoundPlate/PointerInfo");
        Act01_Sure.OnBindEventClick(BtnClick);

        Act01_Pointer = transform.Find("Tab/ImgList/Act01/RoundPlate/Pointer");
        // OnShow rewinds this tween, and Act01_PointerRotationStart sets its target and duration
        // and plays it.
        Act01_PointerRotation = Act01_Pointer.GetComponent<UITweenRotation>();
        Act01_InputField = transform.Find("Tab/ImgList/Act01/InputField").GetComponent<InputField>();

        Act02_Sure = GetElement<UIButton>("Tab/ImgList/Act02/Sure");
        Act02_Sure.OnBindEventClick(BtnClick);
        // Template row that AddElement clones once for each shop entry in OnShow.
        GoodsSample = transform.Find("Tab/ImgList/Act02/ShopScroll/Content/GoodsItem").gameObject;
        GetElement<UIButton>("Tab/ImgList/Act02/AddEgg").OnBindEventClick(ButtonTest);
        GetElement<UIButton>("Tab/ImgList/Act02/MinusEgg").OnBindEventClick(ButtonTest);


        Act03_Sure = GetElement<UIButton>("Tab/ImgList/Act03/Sure");
        Act03_Sure.OnBindEventClick(BtnClick);
        Act03_InputField = transform.Find("Tab/ImgList/Act03/InputField").GetComponent<InputField>();
    }


    /// <summary>
    /// The watcher is registered here and removed in OnHide, so each show and hide pair leaves the
    /// watcher as it found it. The plate and shop are filled from config before RefreshUI picks the
    /// visible page.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        BindingWatcher_OnShow();
        Act01_InputField.text = string.Empty;
        Act01_PointerInfoControl();
        Act01_PointerRotation.ResetToBeginning();

        // 创建方块实例
        foreach (var item in ConfigDataT<DL1ActivityData>.dataMap)
        {
            // Config keys are taken as 1-based: key 1 maps to the node ElementP0, key 2 to
            // ElementP1.
            UIImageBoxDot elementdot = GetElement<UIImageBoxDot>(string.Format("Tab/ImgList/Act01/RoundPlate/ElementP{0}", (item.Key - 1)));
            DL1ActivityData data = ConfigDataT<DL1ActivityData>.dataMap[item.Key];
            elementdot.InitInfo(data.propNum, data.propId, data.propServerId);
            Act01_ElementList.Add(elementdot);
        }

        // 创建商品实例
        foreach (var item in ConfigDataT<DL2ActivityData>.dataMap)
        {
            // Each clone is named GoodsItem plus its key, so key 3 gives GoodsItem3.
            GoodsItem Goods = AddElement<GoodsItem>(GoodsSample, string.Format("GoodsItem{0}", item.Key));
            Goods.SetUI(item.Key);
            // The row reports a purchase by goods id through this delegate.
            Goods.OnGoodBuySucess = OnBuyGoodsSuceess;
            Goods.Show();
            GoodsItemList.Add(Goods);
        }

        // Reset here as well as in OnHide so a new showing never starts with clicks blocked.
        isInAction = false;
        RefreshUI();
    }

    protected override void OnHide()
    {
        BindingWatcher_OnHide();
        isInAction = false;
    }

    /// <summary>
    /// Unboxes the state object straight to the page enum, so it must be a boxed DLActivityPage or
    /// its underlying integer type; null or any other type throws. The page takes effect at the
    /// next RefreshUI.
    /// </summary>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        onShowPage = (EnumDataDef.DLActivityPage)data;
    }


    #region 大转盘


    /// <summary>
    /// Coroutine started by the plate's confirm button; as written it waits one frame and ends.
    /// </summary>
    IEnumerator PlatePlay()
    {
        yield return 0;
    }

    #endregion



    /// <summary>
    /// Shared handler for the close and confirm buttons, told apart by comparing the clicked
    /// GameObject. The busy check comes first, so even closing is refused while isInAction is true.
    /// </summary>
    private void BtnClick(GameObject go)
    {
        if (isInAction == true)
        {
            return;
        }

        if (CloseBtn.gameObject == go)
        {
            Hide();
            return;
        }

        if (Act01_Sure.gameObject == go)
        {
            StartCoroutine(PlatePlay());
            return;
        }

        if (Act02_Sure.gameObject == go)
        {
            return;
        }

        if (Act03_Sure.gameObject == go)
        {
            // An empty code shows a confirm tip through a DLTipPanel created on the current game
            // state.
            if (Act03_InputField.text.Equals(string.Empty))
            {
                TipData _tip = new TipData(EnumDataDef.TipType.Confirm, "请输入兑换码!", null, null);
                DLTipPanel _tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(_tip, null);
                _tipPanel.Show();
            }


            return;
        }
    }

    /// <summary>
    /// Maps the clicked button's GameObject name to a page, so the prefab names Btn01..Btn05 must
    /// stay as they are. Clicking the tab already shown leaves needRefresh false and skips
    /// RefreshUI, and an unrecognised name is ignored.
    /// </summary>
    private void OnPageClick(GameObject go)
    {
        if (isInAction == true)
        {
            return;
        }

        bool needRefresh = false;
        if (go.name.Equals("Btn01"))
        {
            if (onShowPage != EnumDataDef.DLActivityPage.Activity01)
            {
                onShowPage = EnumDataDef.DLActivityPage.Activity01;
                needRefresh = true;
            }
        }
        else if (go.name.Equals("Btn02"))
        {
            if (onShowPage != EnumDataDef.DLActivityPage.Activity02)
            {
                onShowPage = EnumDataDef.DLActivityPage.Activity02;
                needRefresh = true;
            }
        }
        else if (go.name.Equals("Btn03"))
        {
            if (onShowPage != EnumDataDef.DLActivityPage.Activity03)
            {
                onShowPage = EnumDataDef.DLActivityPage.Activity03;
                needRefresh = true;
            }
        }
        else if (go.name.Equals("Btn04"))
        {
            if (onShowPage != EnumDataDef.DLActivityPage.Activity04)
            {
                onShowPage = EnumDataDef.DLActivityPage.Activity04;
                needRefresh = true;
            }
        }
        else if (go.name.Equals("Btn05"))
        {
            if (onShowPage != EnumDataDef.DLActivityPage.Activity05)
            {
                onShowPage = EnumDataDef.DLActivityPage.Activity05;
                needRefresh = true;
            }
        }

        if (needRefresh)
        {
            RefreshUI();
        }
    }

    private void RefreshUI()
    {
        SetPagesBtn();
    }

    private void SetPagesBtn()
    {

        // Exactly one pair is turned on: when (int)onShowPage is 2, only i = 1 matches, so Btn02
        // is highlighted and Act02 shown. A value outside 1..Count leaves every page hidden.
        // ImgPages must be at least as long as BtnPages.
        for (int i = 0; i < BtnPages.Count; i++)
        {
            if (i + 1 == (int)onShowPage)
            {
                BtnPages[i].ShowAndHide(true);
                ImgPages[i].gameObject.SetActive(true);
            }
            else
            {
                BtnPages[i].ShowAndHide(false);
                ImgPages[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Puts each active Renderer on go and its children onto the canvas's sorting layer, addLayer
    /// orders above the canvas, so effects draw over that box's UI. With canvas order 10 and
    /// addLayer 1, each renderer gets order 11. Nothing changes when uiBoxBase is null.
    /// </summary>
    public void ParticleRendererLayer(GameObject go, UIBoxBase uiBoxBase, int addLayer = 0) //addLayer 在原来排序上加几层
    {
        Renderer[] renders = go.GetComponentsInChildren<Renderer>();
        if (renders != null && uiBoxBase != null)
        {
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                renders[i].sortingOrder = uiBoxBase.pCanvas.sortingOrder + addLayer;
            }
        }
    }

    #region 大转盘

    private Transform Act01_Effect;
    private UIButton Act01_Sure;
    private Transform Act01_Pointer;
    private UIText Act01_Consume;
    private UITweenRotation Act01_PointerRotation;
    private InputField Act01_InputField;

    /// <summary>
    /// Plate cells in the order OnShow found them.
    /// </summary>
    private List<UIImageBoxDot> Act01_ElementList = new List<UIImageBoxDot>();
    /// <summary>
    /// Called on show and after each spin finishes to put the plate effect one sorting order above
    /// this panel's canvas.
    /// </summary>
    void Act01_PointerInfoControl()
    {
        ParticleRendererLayer(Act01_Effect.gameObject, this, 1);
    }

    /// <summary>
    /// Marks the panel busy, picks a cell with PlateActivityRandom and tweens the pointer ten full
    /// turns plus that many 30-degree cells over 3 seconds. For index 3 the target z is -3600 - 30
    /// * 3 = -3690.
    /// </summary>
    void Act01_PointerRotationStart()
    {
        Act01_PointerRotation.ResetToBeginning();
        if (Act01_PointerRotation != null)
        {
            isInAction = true;
            int cellCount = 12;
            int randomNum = PlateActivityRandom();
            // 360 / 12 = 30 degrees per cell. This is integer division, so cellCount must divide 360
            // evenly.
            int cellAngle = 360 / cellCount;
            Act01_PointerRotation.to = new Vector3(0, 0, -3600 - cellAngle * randomNum);
            Act01_PointerRotation.duration = 3;
            Act01_PointerRotation.PlayForward();
            // The finish handler only re-applies effect sorting; isInAction is cleared by the
            // result coroutines or by show and hide.
            Act01_PointerRotation.AddOnFinished(Act01_PointerRotationFinish);
        }
    }
    void Act01_PointerRotationFinish(UITweenerBase tween)
    {
        Act01_PointerInfoControl();
    }


    /// <summary>
    /// Waits one frame and then _time seconds, opens the contact panel for the prize id
    /// keyValue.Key with 1 as its last argument, and clears isInAction.
    /// </summary>
    IEnumerator PlateShowReal(float _time, KeyValuePair<int, int> keyValue)
    {
        yield return 0;
        yield return new WaitForSeconds(_time);

        DLContactPanel conPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLContactPanel>(null);
        conPanel.Setdata(keyValue.Key, null, 1);
        if (conPanel != null)
        {
            conPanel.Show();
        }
        isInAction = false;
    }

    /// <summary>
    /// Uses the same delay, then shows the prop reward panel for _dict. isInAction is cleared only
    /// when that panel calls back, so clicks stay blocked while it is open.
    /// </summary>
    IEnumerator PlateShowProp(float _time, Dictionary<int, int> _dict)
    {
        yield return 0;
        yield return new WaitForSeconds(_time);

        ShowDLGetPropPanel _dl = new ShowDLGetPropPanel();
        _dl.Init(_dict, "Image/DLCommon/", "TitleGet", null, (bool flag) =>
        {
            isInAction = false;
        });
    }

    /// <summary>
    /// Read by PlateActivityRandom, where entry i is the weight of plate cell i.
    /// </summary>
    List<int> plateWeights = new List<int>();
    public List<int> ListNums()
    {
        return null;
    }

    /// <summary>
    /// Weighted pick over the first twelve entries of plateWeights. Slot i wins when randomTotal is above
    /// the sum of the weights before it and at most the sum that includes it. With weights 5, 3, 2
    /// and a draw of 6, the draw is above 5 and at most 8, so the result is 1. Entries past the
    /// twelfth add to randomAll but can never be picked.
    /// </summary>
    public int PlateActivityRandom()
    {
        int index = -1; /*返回的索引 会根据数值大小来定值*/
        int randomAll = 0, randomTotal = -1;
        int weight1 = 0, weight2 = 0, weight3 = 0, weight4 = 0, weight5 = 0, weight6 = 0, weight7 = 0, weight8 = 0, weight9 = 0, weight10 = 0, weight11 = 0, weight12 = 0;
        foreach (var item in plateWeights)
        {
            randomAll += item;
        }

        randomTotal = RandomHelper.GetRandom(randomAll);

        // Entries past the end of the list read as 0 through ListGetValue, so a list shorter than
        // twelve simply gives empty slots.
        weight1 = ListGetValue(plateWeights, 0); weight2 = ListGetValue(plateWeights, 1); weight3 = ListGetValue(plateWeights, 2); weight4 = ListGetValue(plateWeights, 3);
        weight5 = ListGetValue(plateWeights, 4); weight6 = ListGetValue(plateWeights, 5); weight7 = ListGetValue(plateWeights, 6); weight8 = ListGetValue(plateWeights, 7);
        weight9 = ListGetValue(plateWeights, 8); weight10 = ListGetValue(plateWeights, 9); weight11 = ListGetValue(plateWeights, 10); weight12 = ListGetValue(plateWeights, 11);


        // A draw at or below the sum of leading zero weights enters a branch whose weight is zero
        // and leaves index at -1. For example, a draw of 0 with weights 0, 0, 5 enters this first
        // branch.
        if (randomTotal <= weight1)
        {
            if (weight1 != 0) { index = 0; }
        }
        else if (randomTotal <= weight1 + weight2)
        {
            if (weight2 != 0) { index = 1; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3)
        {
            if (weight3 != 0) { index = 2; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4)
        {
            if (weight4 != 0) { index = 3; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5)
        {
            if (weight5 != 0) { index = 4; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6)
        {
            if (weight6 != 0) { index = 5; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7)
        {
            if (weight7 != 0) { index = 6; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7 + weight8)
        {
            if (weight8 != 0) { index = 7; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7 + weight8 + weight9)
        {
            if (weight9 != 0) { index = 8; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7 + weight8 + weight9 + weight10)
        {
            if (weight10 != 0) { index = 9; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7 + weight8 + weight9 + weight10 + weight11)
        {
            if (weight11 != 0) { index = 10; }
        }
        else if (randomTotal <= weight1 + weight2 + weight3 + weight4 + weight5 + weight6 + weight7 + weight8 + weight9 + weight10 + weight11 + weight12)
        {
            if (weight12 != 0) { index = 11; }
        }

        //随机数为空则设置默认值：因为上面概率设定是同比放大，所以不存在极端概率为空的情况发生
        if (index == -1) { index = 10; }
        // Index 10 is returned whenever no slot matched, for example when the draw exceeds the
        // total or plateWeights is empty.
        return index;
    }


    /// <summary>
    /// Returns _list[_index] when the index is below Count, otherwise 0. With three entries, index
    /// 2 gives the third value and index 3 gives 0.
    /// </summary>
    public int ListGetValue(List<int> _list, int _index)
    {
        if (ListGet(_list, _index))
        {
            return _list[_index];
        }
        return 0;
    }

    /// <summary>
    /// True exactly when _index &lt; Count; a null list throws.
    /// </summary>
    public bool ListGet(List<int> _list, int _index)
    {
        if (_index + 1 > _list.Count)
        {
            return false;
        }
        return true;
    }

    #endregion

    #region 彩蛋商店

    UIButton Act02_Sure;
    GameObject GoodsSample;

    List<GoodsItem> GoodsItemList = new List<GoodsItem>();


    /// <summary>
    /// One shop row. SetUI fills its background, artwork and egg cost from the DL2ActivityData
    /// entry for its id, and the panel listens for a purchase through OnGoodBuySucess.
    /// </summary>
    class GoodsItem : UIElement
    {
        const string ShopImagesPath = "Image/DLActiviyPanel/{0}"; /*图片的加载路径*/
        const string CommonImagesPath = "Image/DLCommon/{0}";

        public delegate void GoodsDelegate(int GooodsId);

        UIButton CostBtnSpace;
        UIImage BG;
        UIImage Content;
        UIText NeedTxt;

        public int id;

        public GoodsDelegate OnGoodBuySucess;

        protected override void OnCreate()
        {
            base.OnCreate();
            BG = this.GetElement<UIImage>("BG");
            Content = this.GetElement<UIImage>("Content");
            CostBtnSpace = GetElement<UIButton>("CostBtnSpace");
            CostBtnSpace.OnBindEventClick(OnBuyGoodsClick);
            NeedTxt = this.GetElement<UIText>("NeedTxt");
        }


        void OnBuyGoodsClick(GameObject go)
        {

        }

        public void HadGet()
        {
        }

        /// <summary>
        /// All three lookups use the same id, and both sprites load from the panel's image folder
        /// through ShopImagesPath.
        /// </summary>
        public void SetUI(int goodsId)
        {
            id = goodsId;
            BG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(ShopImagesPath, ConfigDataT<DL2ActivityData>.dataMap[id].baseMapId)));
            Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(ShopImagesPath, ConfigDataT<DL2ActivityData>.dataMap[id].artId)));
            NeedTxt.SetText(ConfigDataT<DL2ActivityData>.dataMap[id].needEgg.ToString());
            HadGet();
        }

    }

    /// <summary>
    /// Ignored while isInAction is true; otherwise reads the goods type of ItemID from
    /// DL2ActivityData, and only type 0 has a branch.
    /// </summary>
    void OnBuyGoodsSuceess(int ItemID)
    {
        if (isInAction == true)
        {
            return;
        }

        int goodsType = ConfigDataT<DL2ActivityData>.dataMap[ItemID].type;
        if (goodsType == 0)
        {

        }
    }

    #endregion

    #region 兑换功能

    UIButton Act03_Sure;
    InputField Act03_InputField;
    /// <summary>
    /// Parses str as pairs joined by '|', with id and count split by ','. "101,2|205,1" gives
    /// {101:2, 205:1}. Pieces without exactly one comma are skipped, a non-numeric part throws
    /// FormatException from int.Parse, and a repeated id throws ArgumentException from
    /// Dictionary.Add.
    /// </summary>
    public void ActivityGift(string str) //兑换码并得到奖励
    {
        Debug.LogError("ActivityGift=" + str);

        Dictionary<int, int> rewards = new Dictionary<int, int>();
        string[] pairs = str.Split('|');
        foreach (var item in pairs)
        {
            string[] keyValue = item.Split(',');/*结果长度必须是2否则格式不对*/
            if (keyValue.Length == 2)
            {
                rewards.Add(int.Parse(keyValue[0]), int.Parse(keyValue[1]));
            }
        }

        /*对随机之后的值进行判定，用以判定是否是实物，如果是实物则需要加入实物处理，数值之前是不一样的*/
        KeyValuePair<int, int> keyValue1 = UIManager.Instance.Dict_KeyValue(rewards, 1);
        // Only the pair chosen by Dict_KeyValue decides the branch. A real-prop key opens the
        // contact panel with 3 as its last argument and grants nothing here; otherwise every
        // parsed pair is added to player data and shown.
        if (UIManager.Instance.isRealProp(keyValue1.Key))
        {
            DLContactPanel conPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLContactPanel>(null);
            conPanel.Setdata(keyValue1.Key, null, 3);
            if (conPanel != null)
            {
                conPanel.Show();
            }
        }
        else
        {
            PlayerData playerdata = DataCenter.Instance.PlayerData;
            foreach (var item in rewards)
            {
                playerdata.AllAdd(item.Key, item.Value);
            }
            ShowDLGetPropPanel _dl = new ShowDLGetPropPanel();
            _dl.Init(rewards, "Image/DLCommon/", "TitleGet");
        }
    }

    #endregion



    /// <summary>
    /// 测试时使用的方法
    /// </summary>
    /// <param name="go"></param>
    private void ButtonTest(GameObject go)
    {

    }

    #region 绑定器

    /// <summary>
    /// Subscribes Prop_BindingWatcher to PlayeData changes. UnWatch in BindingWatcher_OnHide can
    /// match it because both calls pass a method group of the same instance method, which compare
    /// equal as delegates.
    /// </summary>
    private void BindingWatcher_OnShow()
    {
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, Prop_BindingWatcher);
    }

    private void BindingWatcher_OnHide()
    {
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, Prop_BindingWatcher);
    }

    private void Prop_BindingWatcher(System.Object param)
    {
    }

    #endregion

}
