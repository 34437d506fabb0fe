/*
 * Builds the UI camera, page root canvas and event system at init, then creates UI pages from
 * prefabs named after their class and caches them in mUIList. Visible pages register by type into
 * the Normal, Modal or Tips lists. Any change sets mListChange, and the next update re-sorts all
 * three lists with one running mSortIndex, in Normal, Tips, Modal order, so each later group draws
 * above the earlier ones. A shared black background is created with the first modal page that asks
 * for it and is destroyed when the last modal page unregisters. The class also holds small helpers
 * for tips, gift panels, dictionaries and phone-number checks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIManager : SystemBase
{
    /// <summary>
    /// Both placeholders take the page class's ToString name. For a class TDTipPanel with no
    /// namespace, this resolves to Prefabs/UI/NewUIPanel/TDTipPanel/TDTipPanel.
    /// </summary>
    const string CommonUIPath = "Prefabs/UI/NewUIPanel/{0}/{0}";
    const string UIRootPath = "Prefabs/UI/Root/UICamera";
    const string UIEventSystemPath = "Prefabs/UI/Root/EventSystem";
    const string UI_PAGE_ROOT = "Canvas";
    const string UI_BLACK_BG = "Prefabs/Base/BlackBackground";
    Canvas mCanvas = null;
    Transform mUIPageRoot = null;
    EventSystem mEventSystem = null;
    Camera mUICamera = null;

    static object mLock = new object(); // thread-safe;
    static UIManager mInstance = null;

    /// <summary>
    /// Every page created so far, whether shown or not, keyed in practice by pPageName. The
    /// per-layer lists below hold only registered pages, in draw order.
    /// </summary>
    private List<UIBoxBase> mUIList = new List<UIBoxBase>();
    private List<UIBoxBase> mNormalList = new List<UIBoxBase>();
    private List<UIBoxBase> mModalList = new List<UIBoxBase>();
    private List<UIBoxBase> mTipsList = new List<UIBoxBase>();
    /// <summary>
    /// Scratch list for always-on-top pages within one layer. Each sort method fills it and clears
    /// it before the next method runs.
    /// </summary>
    private List<UIBoxBase> mSortTopList = new List<UIBoxBase>();

    protected bool mListChange = false;
    protected ResGameObject mBlackBackground = null;
    protected Canvas mBlackCanvas = null;
    /// <summary>
    /// Running sorting order shared by the three sort methods and reset to 0 at the start of each
    /// sort pass.
    /// </summary>
    protected int mSortIndex = 0;

    public Stack<UIBoxBase> pNormalBoxStack = new Stack<UIBoxBase>();
    public Stack<UIBoxBase> pModaBoxStack = new Stack<UIBoxBase>();

    /// <summary>
    /// Lazily creates the single instance under mLock, so concurrent first calls get the same
    /// object.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new UIManager();
                }
                return mInstance;
            }
        }
    }

    public List<UIBoxBase> pNormalList { get { return mNormalList; } }
    public Canvas pCanvas { get { return mCanvas; } }
    public Transform pUIPageRoot { get { return mUIPageRoot; } }
    public EventSystem pEventSystem { get { return mEventSystem; } }
    public Camera pUICamera { get { return mUICamera; } }

    public Transform GetCanvasTrans()
    {
        if (null == mCanvas)
        {
            return null;
        }
        return mCanvas.transform;
    }

    /// <summary>
    /// Returns the cached page if one exists. Otherwise it loads the prefab, clones it under the
    /// page root, attaches or finds the T component, runs Create then Init, hides it and caches it.
    /// Any failure along the way returns null and leaves no clone behind.
    /// </summary>
    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        T ret = GetUIPage<T>();
        if (null == ret)
        {
            // This name becomes both the GameObject name and pPageName, which GetUIPage compares
            // against.
            string pagename = typeof(T).ToString();

            ResGameObject rgoPage = ObjectLoader.LoadGameObject(string.Format(CommonUIPath, pagename), false);
            if (rgoPage == null)
            {
                return null;
            }
            GameObject page = GameObject.Instantiate(rgoPage.pPrefab);
            // Only the clone is kept; the loaded handle is destroyed once the instance exists.
            rgoPage.Destroy();
            if (null == page)
            {
                return null;
            }

            // A null root means InitUINeed did not finish, so there is nowhere to parent the page.
            if (null == mUIPageRoot)
            {
                GameObject.Destroy(page);
                return null;
            }

            page.name = pagename;
            page.transform.SetParent(mUIPageRoot, false);
            page.transform.localPosition = Vector3.zero;
            page.transform.localRotation = Quaternion.identity;
            page.transform.localScale = Vector3.one;

            ret = page.GetComponent<T>();
            if (null == ret)
            {
                ret = page.AddComponent<T>();
            }
            if (null == ret)
            {
                GameObject.Destroy(page);
                return null;
            }
            ret.pPageName = pagename;
            ret.Create();
            ret.Init();
            // New pages start hidden; showing them is left to the caller.
            ret.gameObject.SetActive(false);

            mUIList.Add(ret);
            if (ret.pInterface.mUIType != EnumDataDef.EUI_TYPE.Normal)
            {
                // Modal and Tips pages are placed 1500 units along local negative z.
                page.transform.localPosition = Vector3.zero + -Vector3.forward * 1500;
            }
        }
        // This also runs for cached pages, so reopening one can pass new data. When both arguments
        // are null, the page keeps its previous state.
        if (data != null || prePanel != null)
        {
            ret.SetStateData(data, prePanel);
        }
        return ret;
    }

    /// <summary>
    /// Linear scan returning the first cached page whose name matches. The as cast yields null if
    /// that page is not actually a T.
    /// </summary>
    public T GetUIPage<T>() where T : UIBoxBase
    {
        for (int i = 0; i < mUIList.Count; ++i)
        {
            if (mUIList[i].pPageName.Equals(typeof(T).ToString()))
            {
                return mUIList[i] as T;
            }
        }
        return null;
    }

    /// <summary>
    /// Same flow as the generic overload, except the page is not deactivated after Init and only
    /// Modal pages get the z offset.
    /// </summary>
    public UIBoxBase CreateAndGetUIPage(System.Type type, object data = null, UIBoxBase prePanel = null)
    {
        UIBoxBase ret = GetUIPage(type);
        if (null == ret)
        {
            string pagename = type.ToString();

            ResGameObject rgoPage = ObjectLoader.LoadGameObject(string.Format(CommonUIPath, pagename), false);
            if (rgoPage == null)
            {
                return null;
            }
            GameObject page = GameObject.Instantiate(rgoPage.pPrefab);
            rgoPage.Destroy();
            if (null == page)
            {
                return null;
            }

            if (null == mUIPageRoot)
            {
                GameObject.Destroy(page);
                return null;
            }

            page.name = pagename;
            page.transform.SetParent(mUIPageRoot, false);
            page.transform.localPosition = Vector3.zero;
            page.transform.localRotation = Quaternion.identity;
            page.transform.localScale = Vector3.one;

            ret = page.GetComponent(type) as UIBoxBase;
            if (null == ret)
            {
                ret = page.AddComponent(type) as UIBoxBase;
            }
            if (null == ret)
            {
                GameObject.Destroy(page);
                return null;
            }
            ret.pPageName = pagename;
            ret.Create();
            ret.Init();

            mUIList.Add(ret);
            if (ret.pInterface.mUIType == EnumDataDef.EUI_TYPE.Modal)
            {
                page.transform.localPosition = Vector3.zero + -Vector3.forward * 1500;
            }
        }
        if (data != null || prePanel != null)
        {
            ret.SetStateData(data, prePanel);
        }
        return ret;
    }

    public UIBoxBase GetUIPage(System.Type type)
    {
        for (int i = 0; i < mUIList.Count; ++i)
        {
            if (mUIList[i].pPageName.Equals(type.ToString()))
            {
                return mUIList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Drops the page from the cache and destroys its GameObject. Pages not in the cache are left
    /// untouched, and layer-list membership is not changed here.
    /// </summary>
    public void DeleteUI(UIBoxBase box)
    {
        if (mUIList.Contains(box))
        {
            mUIList.Remove(box);
            GameObject.Destroy(box.gameObject);
        }
    }

    /// <summary>
    /// Sorting waits for the update, so several registrations in one frame cost a single pass.
    /// </summary>
    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (this.mListChange)
        {
            // Example with two normal pages, one tip and one modal page with the background: the
            // normal pages get 0 and 5, and the tip gets 10. The background takes sibling index 11
            // and canvas order 21, and the modal page gets 31.
            this.mSortIndex = 0;
            this.Sort_NormalPage();
            this.Sort_TipsPage();
            this.Sort_ModalPage();
            mListChange = false;
        }
    }

    private void Sort_NormalPage()
    {
        int i = 0;
        for (i = 0; i < this.mNormalList.Count; ++i)
        {
            // Always-on-top pages are held back and placed after the rest of this layer. Normal
            // pages step by 5.
            if (this.mNormalList[i].pInterface.mIsAwaysOnTop)
            {
                mSortTopList.Add(this.mNormalList[i]);
            }
            else
            {
                this.mNormalList[i].transform.SetSiblingIndex(this.mSortIndex);
                this.mNormalList[i].pSortingOrder = this.mSortIndex;
                this.SignUpPage(this.mNormalList[i], this.mSortIndex);
                this.mSortIndex += 5;
            }
        }
        for (i = 0; i < this.mSortTopList.Count; ++i)
        {
            this.mSortTopList[i].transform.SetSiblingIndex(this.mSortIndex);
            this.mSortTopList[i].pSortingOrder = this.mSortIndex;
            this.SignUpPage(this.mSortTopList[i], this.mSortIndex);
            this.mSortIndex += 5;
        }
        this.mSortTopList.Clear();
    }

    private void Sort_ModalPage()
    {
        int i = 0;
        for (i = 0; i < mModalList.Count; ++i)
        {
            // Before placing the last modal page, the black background is slotted in, so it covers
            // every earlier modal page and lower layer. Only the top modal page and any
            // always-on-top modal pages remain above it.
            if (i == mModalList.Count - 1)
            {
                if (this.mBlackBackground != null)
                {
                    this.mBlackBackground.pGameObject.transform.SetSiblingIndex(this.mSortIndex);
                    this.mSortIndex += 10;
                    this.mBlackCanvas.sortingOrder = this.mSortIndex;
                }
                // This gap of 10 is added even when there is no background.
                mSortIndex += 10;
            }
            if (this.mModalList[i].pInterface.mIsAwaysOnTop)
            {
                mSortTopList.Add(this.mModalList[i]);
            }
            else
            {
                this.mModalList[i].transform.SetSiblingIndex(this.mSortIndex);
                this.mModalList[i].pSortingOrder = this.mSortIndex;
                this.SignUpPage(this.mModalList[i], this.mSortIndex);
                this.mSortIndex += 10;
            }
        }
        for (i = 0; i < this.mSortTopList.Count; ++i)
        {
            this.mSortTopList[i].transform.SetSiblingIndex(this.mSortIndex);
            this.mSortTopList[i].pSortingOrder = this.mSortIndex;
            this.SignUpPage(this.mSortTopList[i], this.mSortIndex);
            this.mSortIndex += 10;
        }
        this.mSortTopList.Clear();
    }

    private void Sort_TipsPage()
    {
        int i = 0;
        for (i = 0; i < this.mTipsList.Count; ++i)
        {
            if (this.mTipsList[i].pInterface.mIsAwaysOnTop)
            {
                mSortTopList.Add(this.mTipsList[i]);
            }
            else
            {
                this.mTipsList[i].transform.SetSiblingIndex(this.mSortIndex);
                this.mTipsList[i].pSortingOrder = this.mSortIndex;
                this.SignUpPage(this.mTipsList[i], this.mSortIndex);
                // Tips step by only 1 per page, unlike the steps of 5 and 10 used for normal and
                // modal pages.
                this.mSortIndex += 1;
            }
        }
        for (i = 0; i < this.mSortTopList.Count; ++i)
        {
            this.mSortTopList[i].transform.SetSiblingIndex(this.mSortIndex);
            this.mSortTopList[i].pSortingOrder = this.mSortIndex;
            this.SignUpPage(this.mSortTopList[i], this.mSortIndex);
            this.mSortIndex += 1;
        }
        this.mSortTopList.Clear();
    }

    public void RegisterPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        // EUI_TYPE values other than these three are ignored, so such pages are never sorted.
        switch (box.pInterface.mUIType)
        {
            case EnumDataDef.EUI_TYPE.Normal:
                this.RegisterToNormalPage(box);
                break;
            case EnumDataDef.EUI_TYPE.Modal:
                this.RegisterToModalPage(box);
                break;
            case EnumDataDef.EUI_TYPE.Tips:
                this.RegisterToTipsPage(box);
                break;
        }
    }

    public void UnregisterPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        switch (box.pInterface.mUIType)
        {
            case EnumDataDef.EUI_TYPE.Normal:
                this.UnregisterNormalPage(box);
                break;
            case EnumDataDef.EUI_TYPE.Modal:
                this.UnregisterModalPage(box);
                break;
            case EnumDataDef.EUI_TYPE.Tips:
                this.UnregisterTipsPage(box);
                break;
        }
    }

    private void RegisterToNormalPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (!this.mNormalList.Contains(box))
        {
            this.mNormalList.Add(box);
            this.mListChange = true;
        }
    }

    public void UnregisterNormalPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (this.mNormalList.Contains(box))
        {
            this.mNormalList.Remove(box);
            this.mListChange = true;
        }
    }

    public void NormalPageBack(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if(!this.mNormalList.Contains(box))
        {
            Logger.Log("Page Not Exist");
        }
    }
    private void RegisterToModalPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (!this.mModalList.Contains(box))
        {
            // The background is built only when this is the first modal page and it asks for one.
            // Later modal pages reuse whatever already exists.
            if (this.mModalList.Count == 0
                && box.NeedBlackBG)
            {
                this.mBlackBackground = ObjectLoader.LoadGameObject(UI_BLACK_BG, true);
                if (this.mBlackBackground == null)
                {
                    Logger.Error("Miss bg Prefabs/Base/BlackBackground");
                    // If the background prefab is missing, the page is not registered at all.
                    return;
                }
                this.mBlackBackground.pGameObject.transform.SetParent(mUIPageRoot, false);
                // The background sits 1000 units along local negative z, behind the modal pages
                // placed at 1500.
                this.mBlackBackground.pGameObject.transform.localPosition = Vector3.zero + -Vector3.forward * 1000;
                this.mBlackBackground.pGameObject.transform.localRotation = Quaternion.identity;
                this.mBlackBackground.pGameObject.transform.localScale = Vector3.one;
                mBlackCanvas = UGUI.Tools.AddMissingComponent<Canvas>(this.mBlackBackground.pGameObject);
                if (this.mBlackCanvas != null)
                {
                    mBlackCanvas.overrideSorting = true;
                    mBlackCanvas.sortingLayerName = "Default";
                    // A placeholder order until the next sort pass assigns the real value.
                    mBlackCanvas.sortingOrder = -1;
                }

                UGUI.Tools.AddMissingComponent<GraphicRaycaster>(this.mBlackBackground.pGameObject);
            }
            this.mModalList.Add(box);
            this.mListChange = true;
        }
    }

    public void UnregisterModalPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (this.mModalList.Contains(box))
        {
            this.mModalList.Remove(box);
            this.mListChange = true;
            // The background lives only as long as at least one modal page is registered.
            if (this.mModalList.Count == 0
                && this.mBlackBackground != null)
            {
                this.mBlackBackground.Destroy();
                this.mBlackBackground = null;
                this.mBlackCanvas = null;
            }
        }
    }

    private void RegisterToTipsPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (!this.mTipsList.Contains(box))
        {
            this.mTipsList.Add(box);
            this.mListChange = true;
        }
    }

    public void UnregisterTipsPage(UIBoxBase box)
    {
        if (null == box)
        {
            return;
        }
        if (this.mTipsList.Contains(box))
        {
            this.mTipsList.Remove(box);
            this.mListChange = true;
        }
    }

    /// <summary>
    /// Only pages that have a GraphicRaycaster get their canvas override-sorted. Other pages depend
    /// on the sibling index set by the caller.
    /// </summary>
    private void SignUpPage(UIBoxBase box, int defaultIndex)
    {
        if (null != box.pGraphicRaycaster)
        {
            box.pCanvas.overrideSorting = true;
            box.pSortingLayerName = "Default";
            box.pSortingOrder = defaultIndex;
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        InitUINeed();
    }

    /// <summary>
    /// Releases the black background and forgets cached pages; the page GameObjects themselves are
    /// not destroyed here.
    /// </summary>
    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        if (this.mBlackBackground != null)
        {
            this.mBlackBackground.Destroy();
            this.mBlackBackground = null;
        }
        this.mUIList.Clear();
    }
    protected ResGameObject rgo = null;
    /// <summary>
    /// Instantiates the camera prefab and keeps it across scene loads, then finds its child
    /// "Canvas" as the page root and switches it to world space. After that it sets up the event
    /// system the same way. Each early return leaves the later fields null; for example, a missing
    /// Canvas also means no event system is created.
    /// </summary>
    public void InitUINeed()
    {
        //init UI Camera
        rgo = ObjectLoader.LoadGameObject(UIRootPath, true);

        if (rgo == null)
        {
            Logger.Error("Missing Canvas in Prefabs/UI/Root/UICamera");
            return;
        }
        GameObject go = GameObject.Instantiate(rgo.pPrefab);
        go.name = rgo.pPrefab.name;

        rgo.Destroy();

        GameObject.DontDestroyOnLoad(go);
        mUICamera = go.GetComponent<Camera>();
        if (null == mUICamera)
        {
            Logger.Error("Missing Camera in " + go.name);
        }

        mUIPageRoot = go.transform.Find(UI_PAGE_ROOT);
        if (null == mUIPageRoot)
        {
            Logger.Error("Missing Canvas in canvas");
            return;
        }

        mCanvas = mUIPageRoot.gameObject.GetComponent<Canvas>();
        if (null == mCanvas)
        {
            Logger.Error("Missing Canvas at " + go.name);
            return;
        }
        mCanvas.renderMode = RenderMode.WorldSpace;

        rgo = null;

        //init Event Sys
        rgo = ObjectLoader.LoadGameObject(UIEventSystemPath, true);
        if (rgo == null)
        {
            Logger.Error("Missing EventSystem in Prefabs/UI/Root/EventSystem");
            return;
        }
        rgo.pGameObject.SetActive(false);
        go = GameObject.Instantiate(rgo.pPrefab);
        go.name = rgo.pPrefab.name;
        rgo.Destroy();

        GameObject.DontDestroyOnLoad(go);

        //ES
        mEventSystem = go.GetComponent<EventSystem>();
        if (null == mEventSystem)
        {
            Logger.Error("Missing EventSystem at " + go.name);
            return;
        }

        // Makes this instance the event system Unity uses to route input.
        EventSystem.current = mEventSystem;
    }

    /// <summary>
    /// The tip page is created through the current game state rather than this manager. The
    /// callbacks are attached after the TipData is set, and then the panel is shown.
    /// </summary>
    public void ShowTip(TDTipPanel.VoidDelegate Confirm = null, TDTipPanel.VoidDelegate Cancel = null, EnumDataDef.TipType tipType = EnumDataDef.TipType.ConfirmCancle, string TipString = "Tip", Action _action =null)
    {
        TipData tData = new TipData(tipType, TipString, null, null);
        TDTipPanel tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDTipPanel>(tData);
        tipPanel.OnTipConfirm = Confirm;
        tipPanel.OnTipCancel = Cancel;
        tipPanel.m_Action = _action;
        tipPanel.Show();
    }


    public void GiftClickSingle(int index)
    {
        GiftClick(index, null, 0);
    }
    public void GiftClickSinglePackage(int index)
    {
    }

    /// <summary>
    /// The panel comes from the current game state and is filled only when it could be created;
    /// control is not read here.
    /// </summary>
    public void GiftClick(int index, Action<bool> _sAction = null, int control= 0)
    {
        DLGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGiftPanel>();
        if (null != giftPanel)
        {
            giftPanel.Setdata(index, _sAction);
            giftPanel.Show();
        }
    }
    /// <summary>
    /// Returns true when _index is at most Count. With three items, 3 gives true and 4 gives false,
    /// and negative values also give true.
    /// </summary>
    public bool ListGet(List<int> _list, int _index)
    {
        if (_index > _list.Count)
            return false;
        return true;
    }
    public bool IsPhoneNum(string str_handset)
    {
        // Only the start of the string is anchored: one or more 1s, then one or more characters
        // from the class, then nine digits. Anything after that is not checked.
        return Regex.IsMatch(str_handset, @"^[1]+[3,4,5,6,7,8,9]+\d{9}");
    }
    /// <summary>
    /// Returns the first nonzero key in the dictionary's enumeration order, or 0 when the
    /// dictionary is empty or holds only key 0.
    /// </summary>
    public int DictionFirstKey(Dictionary<int,int> xDic)
    {
        foreach (var v in xDic)
        {
            if (v.Key!=0)
            {
                return v.Key;
            }
        }
        return 0;
    }
    /// <summary>
    /// Advances the enumerator _dicNext times and reads Current. The default of 1 gives the first
    /// entry, and 2 gives the second.
    /// </summary>
    public int Dict_Key(Dictionary<int, int> _dic,int _dicNext=1)
    {
        Dictionary<int,int>.Enumerator enumerator = _dic.GetEnumerator();
        for (int i=0;i<_dicNext;i++)
        {
            enumerator.MoveNext();
        }
        return enumerator.Current.Key;
    }
    /// <summary>
    /// Same walk as Dict_Key, but returns both the key and the value of the entry reached.
    /// </summary>
    public KeyValuePair<int ,int > Dict_KeyValue(Dictionary<int, int> _dic, int _dicNext = 1)
    {
        Dictionary<int, int>.Enumerator enumerator = _dic.GetEnumerator();
        for (int i = 0; i < _dicNext; i++)
        {
            enumerator.MoveNext();
        }
        return new KeyValuePair<int, int>(enumerator.Current.Key, enumerator.Current.Value);
    }
    public bool isRealProp(int propId)
    {
        bool isReal = false;
        // True for exactly the seven IDs 20016 through 20022; every other ID gives false.
        switch (propId)
        {
            case 20016:
                isReal = true;
                break;
            case 20017:
                isReal = true;
                break;
            case 20018:
                isReal = true;
                break;
            case 20019:
                isReal = true;
                break;
            case 20020:
                isReal = true;
                break;
            case 20021:
                isReal = true;
                break;
            case 20022:
                isReal = true;
                break;
        default:
            break;
        }
        return isReal;
    }
}
