/*
 * Shows reward cards one at a time from a queue of ids, with a role image or rendered model,
 * sounds and an effect. The queue advances on the confirm button or when an auto-hide timer fires.
 * setparam takes the caller's list, displays its first id and removes it. ButtonClick and
 * panelHideAction then show the next id if it is a role; if it is not, they hide the panel and
 * show the gift's non-role items as props. When the queue is empty, they notify the listener,
 * DLGamePanel and the bool callback. Showing hides the main menu or pauses the game screen, and
 * hiding undoes whichever applies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DLCardPanel : UIBoxBase
{
    private const string ShopImagesPath = "Image/DLDailyPanel/{0}";/*图片的加载路径*/
    private int GiftIndex; /*当前弹出用于领取的索引*/
    private int hidMainMenu; /*是否显示了Mainpanel，显示了的话要在自己弹出面板的时候显示Mainpanel*/
    /// <summary>
    /// Read once per instance when fields are initialised; 0 stops any timer from being created
    /// below, and Update then never ticks one.
    /// </summary>
    public int automaticHideTime = SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime; /*界面弹出后主动关闭的时间 0=不主动关闭*/

    /// <summary>
    /// Empty by default, so OnHide and the timer see no queued ids before setparam runs.
    /// </summary>
    List<int> pendingIds = new List<int>();
    IOnGetRewardFinish mListener; /*消息的监听函数*/
    System.Action<bool> SAction; /*消息的监听函数*/
    public Timer panelHideTimer;
    public EffectSometing instEffect = new EffectSometing();/*用于销毁的同步特效的句柄,该句柄用于特效句柄类型多个类型，*/
    public Transform TfEffect;  /*停用特效*/
    public int TfEffectID;      /*停用特效*/

    private UIText Num; /*Y 每日签到-单张面板专用*/
    private int CardPanelStye; /*DL03面板样式 - 每日签到是1*/

    private RenderIdleUnit IdlesUnit; /*渲染节点*/

    private UIRawImage rawImage; /*Y 每日签到-单张面板专用*/
    private UIImage roleImaga; /*Y 每日签到-单张面板专用*/
    private UIImage RoleNameImg; /*Y 每日签到-单张面板专用*/

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("SureBtn").OnBindEventClick(ButtonClick);
        Num = GetElement<UIText>("SureBtn/Num");
        roleImaga = GetElement<UIImage>("BGMode01/RoleImg");
        rawImage = GetElement<UIRawImage>("BGMode01/RoleRawImage");
        RoleNameImg = GetElement<UIImage>("BGMode01/RoleName");
        TfEffect = transform.Find("BGMode01/BG/Effect");
    }

    public void ClearListener()
    {
        mListener = null;
    }

    protected override void OnShow()
    {
        base.OnShow();

        // The timer is ticked in Update with unscaled time, so it keeps counting while the game is
        // paused.
        if (automaticHideTime != 0)
        {
            panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);/*创建隐藏计时器*/
            panelHideTimer.Start();
        }

        StartEffect();

        // hidMainMenu records that this panel hid the main menu, so OnHide shows the menu
        // again.
        if (GameStateManager.Instance.pCurrentGS.GetUIPage<DLMainMenuPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLMainMenuPanel>().pIsShow)/*每日签到是在主界面弹出的，DLCardPanel 弹出的话应该先把 DLMainMenuPanel 隐藏*/
        {
            GameStateManager.Instance.pCurrentGS.GetUIPage<DLMainMenuPanel>().Hide();
            hidMainMenu = 1;
        }
        else if (Application.loadedLevelName == "GameScreen" && GameData.Instance.IsLose == false)
        {
            // Pausing only happens in GameScreen while the game is not lost; OnHide calls
            // GameResume there.
            TimeManager.Instance.GamePause();
        }
    }


    protected override void OnHide()
    {
        base.OnHide();
        if (IdlesUnit != null)
        {
            IdlesUnit.ReleaseSourse();
            IdlesUnit = null;
        }

        if (hidMainMenu == 1)
        {
            GameStateManager.Instance.pCurrentGS.GetUIPage<DLMainMenuPanel>().Show();
            hidMainMenu = 0;
        }
        StopEffect();


        // Resume is skipped while the pause panel is showing or while ids are still queued for
        // another card.
        if (Application.loadedLevelName == "GameScreen")
        {
            #region 有界面显示则不恢复
            if (GameStateManager.Instance.pCurrentGS.GetUIPage<DLPausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLPausePanel>().pIsShow)
            {
                return;
            }
            if (pendingIds.Count > 0)
            {
                return;
            }
            #endregion
            TimeManager.Instance.GameResume();
        }
    }

    /// <summary>
    /// panelHideTimer must exist whenever automaticHideTime is non-zero, because it is ticked
    /// without a null check.
    /// </summary>
    void Update()
    {
        if (automaticHideTime != 0)
        {
            panelHideTimer.Update(Time.unscaledDeltaTime);
        }
    }
    /// <summary>
    /// Takes the same three paths as the confirm button in ButtonClick. Before showing the next
    /// role, it also starts a fresh timer, which setparam then stops and replaces again.
    /// </summary>
    void panelHideAction(ParamTable pd)
    {
        panelHideTimer.Stop();
        panelHideTimer.Destroy();

        if (pendingIds.Count > 0)
        {
            if (DataCenter.Instance.RoleDataHandle.isRole(pendingIds[0]))
            {/*当前情况是：解锁角色证明当前 pendingIds 集合角色还有没展示完毕的*/
                if (automaticHideTime != 0)
                {
                    panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);/*创建隐藏计时器*/
                    panelHideTimer.Start();
                }
                setparam(GiftIndex, pendingIds, mListener, SAction);
            }
            else
            {
                if (mListener != null)
                {
                    mListener.onFinish();
                }
                Hide();
                /*当前情况是：道具情况 且 获取并展示 pendingIds 集合角色之外的数据*/
                PropGetWithUI_NotRole_NotData(GiftIndex);
            }
        }
        else
        {
            if (mListener != null)
            {
                mListener.onFinish();
            }
            Hide();

            DLGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();/*作用只有一个 DL07 砸蛋界面*/
            if (null != gamePanel)
            {
                gamePanel.GetGift();
            }
            if (SAction != null)
            {
                SAction(true);
                SAction = null;
            }
        }
    }

    #region 特效开关

    /// <summary>
    /// 开启停用的计时器 的特效
    /// </summary>
    IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        // The handle's EffectID is kept so StopEffect can stop this particular effect; an ID of 0
        // means none has started.
        instEffect = MiscUIAnimationManager.Instance.PlayEffect(TfEffect, "Prefabs/DLEffects/10016", new Vector3(1, 1, 1), this, true);
        TfEffectID = instEffect.EffectID;
    }

    public void StartEffect()
    {
        // The coroutine is hosted by GameInterface, not by this panel, and even with a delay of 0
        // the effect starts only after WaitForSeconds yields.
        GameInterface.Instance.StartCoroutine(StartMethod(0));
    }

    public void StopEffect()
    {
        if (TfEffectID != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(TfEffectID);
        }
    }
    #endregion

    /// <summary>
    /// Shows the first id of ids and removes it from that same list, since pendingIds keeps the
    /// caller's reference. A list of [3101, 3102, 1001] shows 3101 and leaves [3102, 1001]. ids
    /// must not be empty. If DLCardData has no entry for the id, the method returns with the id
    /// still queued and the listener unchanged.
    /// </summary>
    public void setparam(int index, List<int> ids, IOnGetRewardFinish onFinish = null, Action<bool> _saction = null)
    {
        Time.timeScale = 1;/*把游戏速度先恢复*/
        SAction = _saction;
        // Any running auto-hide timer is stopped and destroyed before a new one starts, so each
        // card gets the full automaticHideTime.
        if (panelHideTimer != null)
        {
            panelHideTimer.Stop();
            panelHideTimer.Destroy();
        }
        if (automaticHideTime != 0)
        {
            panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);/*创建隐藏计时器*/
            panelHideTimer.Start();
        }

        GiftIndex = index;
        pendingIds = ids;
        Num.SetText(pendingIds[0].ToString());

        int roleId = pendingIds[0];
        DLCardData _cardData = ConfigDataT<DLCardData>.dataMap[roleId];

        if (_cardData == null)
        {
            return;
        }

        CardPanelStye = _cardData.type;
        // Type 1 cards show a name image. Outside GameScreen the role is rendered into rawImage
        // through a reused RenderIdleUnit, which OnHide releases. Inside GameScreen a static
        // sprite named by the role id is shown instead.
        if (CardPanelStye == 1)
        {
            RoleNameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(ShopImagesPath, _cardData.nameImage)));
            if (Application.loadedLevelName != "GameScreen")
            {
                rawImage.gameObject.SetActive(true);
                roleImaga.gameObject.SetActive(false);
                if (IdlesUnit == null)
                {
                    IdlesUnit = new RenderIdleUnit(rawImage);
                }
                IdlesUnit.ClearIdles(-1.15f);
            }else{
                roleImaga.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(ShopImagesPath, roleId)));
                rawImage.gameObject.SetActive(false);
                roleImaga.gameObject.SetActive(true);
            }
            



            AudioManager.Instance.PlayAudio(_cardData.soundId, UIManager.Instance.GetCanvasTrans());
        }

        if (roleId == 3101)
        {
            DataCenter.Instance.PlayerData.DailyChooseRole = 3101;
        }

        AudioManager.Instance.PlayAudio("huojiang", UIManager.Instance.GetCanvasTrans());


        mListener = onFinish;
        pendingIds.Remove(roleId);
    }

    /// <summary>
    /// The next id is shown in this same panel only when it is a role. The first non-role id ends
    /// the cards, and the gift's items are then shown through PropGetWithUI_NotRole_NotData, which
    /// reads the shop data rather than the queue.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            if (pendingIds.Count > 0)
            {
                if (DataCenter.Instance.RoleDataHandle.isRole(pendingIds[0]))
                {/*当前情况是：解锁角色证明当前 pendingIds 集合角色还有没展示完毕的*/
                    setparam(GiftIndex, pendingIds, mListener, SAction);
                }
                else
                {
                    if (mListener != null)
                    {
                        mListener.onFinish();
                    }
                    Hide();
                    /*当前情况是：道具情况 且 获取并展示 pendingIds 集合角色之外的数据*/
                    PropGetWithUI_NotRole_NotData(GiftIndex);
                }
            }
            else
            {
                if (mListener != null)
                {
                    mListener.onFinish();
                }
                Hide();

                DLGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();/*作用只有一个 DL07 砸蛋界面*/
                if (null != gamePanel)
                {
                    gamePanel.GetGift();
                }
                if (SAction != null)
                {
                    SAction(true);
                    SAction = null;
                }
            }
        }
    }

    /// <summary>
    /// 当前情况是：道具情况 且 获取并展示 pendingIds 集合角色之外的数据/*此时 _Index 表示 DLGiftData 的 ID 例如 {3,4,1002}*/
    /// </summary>
    private void PropGetWithUI_NotRole_NotData(int _Index)
    {
        Dictionary<int, int> _dict = new Dictionary<int, int>();/*显示道具数据的【装载器】集合*/
        // Follows _Index to a DLGiftData entry and its searchID to a DLShopData entry, then copies
        // each non-role item of getItem. With getItem {201:1, 1002:5}, where only 201 is a role,
        // only 1002:5 is kept.
        int shopid = ConfigDataT<DLGiftData>.dataMap[_Index].searchID;
        foreach (var item in ConfigDataT<DLShopData>.dataMap[shopid].getItem)
        {/*开始遍历*/
            if (!DataCenter.Instance.RoleDataHandle.isRole(item.Key))
            {
                _dict.Add(item.Key, item.Value);
            }
        }
        ShowDLGetPropPanel _dl = new ShowDLGetPropPanel();
        // The listener and bool callback are handed on to the prop panel.
        _dl.Init(_dict, "Image/DLCommon/", "TitleGet", mListener, SAction);
    }
}
