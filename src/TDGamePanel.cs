/*
 * Runs the in-game HUD. OnCreate caches its widgets once. OnShow rebuilds the HP icons, the mode
 * panels, the skill buttons and the data watchers, and OnHide tears them down again. Each frame,
 * Update spawns bomb waves during a boss fight, consumes the role's attack-button flag and
 * advances the weapon-skill timer, while LateUpdate refreshes the distance bar, the boss countdown
 * and the endless stats. Button presses reach UseSkill, which applies a prop, opens a gift panel,
 * or hides the HUD and defers RoleSkill through skillTimer. SwitchPageType must be called before
 * Show, because Initialization and Skill_Init branch on the stored type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// The panel registers itself with PropManager as an IProp in BindingWatcher_OnShow, and
/// PropDetailInfo reacts to the prop event records it receives.
/// </summary>
public class TDGamePanel : UIBoxBase, IProp
{
    /// <summary>
    /// Boss-fight panel. Initialization hides it in Run mode, and ShowBossInfo and RoleSkill turn
    /// it on during the boss stage.
    /// </summary>
    [HideInInspector]
    public GameObject                      m_AttackPanel;
    /// <summary>
    /// The boss HP bar and text start hidden in OnCreate and are revealed only by ShowBossInfo.
    /// </summary>
    private UISlider                       m_EnemyHpSlider;
    private UIText                         m_EnemyHpText;
    private UIText                         m_EnemyName;
    [HideInInspector]
    public UIText                          m_CountDownText;
    [HideInInspector]
    public UIButton                        m_BtnAttack;
    [HideInInspector]
    public UIButton                        m_BtnFight;
    private UIImage                        m_BossIcon;

    //Run
    [HideInInspector]
    public GameObject                      m_RunPanel;
    private GameObject                     m_EndlessPanel;
    private UIText                         m_EndlessInfoText1;
    private UIText                         m_EndlessInfoText2;
    private UIText                         m_EndlessInfoText3;

    /// <summary>
    /// Fetched from RoleService in OnShow. Update, LateUpdate and atkBtnShowTime read it, so it is
    /// null until the panel has been shown once.
    /// </summary>
    private Role                           m_Role;
    /// <summary>
    /// Set only through SwitchPageType. Initialization, Skill_Init and KillAllObstacl branch on it.
    /// </summary>
    private EGamePanelType                 mCurrentType;

    //获得距离终点的距离
    private UISlider                       m_DistanceSlider;
    /// <summary>
    /// Three mission slots, which MissionInfoShow fills with indexes 0, 1 and 2 of the current
    /// pass's mission list.
    /// </summary>
    private UIImage                        m_Mission_01_type;
    private UIImage                        m_Mission_02_type;
    private UIImage                        m_Mission_03_type;
    private UIText                         m_Mission_01_text;
    private UIText                         m_Mission_02_text;
    private UIText                         m_Mission_03_text;
    private UIText                         m_DistanceHandelText;

    //技能
    private TDSkillElement                 m_SkillBtn;
    private TDSkillElement                 m_PropBtn;
    private TDSkillElement                 m_ShieldBtn;

    /// <summary>
    /// Stock labels, capped at 99 on display by PropCount_Refresh.
    /// </summary>
    private UIText                         m_ShengJiangPropCount;
    private UIText                         m_ShieldPropCount;
    //==============================================================
    private int                            DistanceNext = 2;

    //==============================================================

    private UIText                         m_FightText;
    private UIText                         m_AttackText;

    /// <summary>
    /// The five star tweeners under AtkStars, collected in OnCreate and switched off on every
    /// OnShow.
    /// </summary>
    private List<UGUI.UITweenerBase>       m_AtkItemsList = new List<UITweenerBase>();


    //============================战斗血量显示========================

    private Transform                      HpView;
    /// <summary>
    /// Template image that OnShow clones once per point of MaxHp. The clones, not the template, are
    /// kept in HpItemList.
    /// </summary>
    private UIImage                        HpItem;

    /// <summary>
    /// Sprites that HpRefresh swaps in: HpFull for points up to CurHp and HpEmpty for the rest.
    /// </summary>
    [SerializeField]
    private Sprite                         HpEmpty;
    [SerializeField]
    private Sprite                         HpFull;

    /// <summary>
    /// The HP icon clones this panel owns. Both OnShow and OnHide destroy and clear them, so
    /// showing the panel again never stacks a second set.
    /// </summary>
    private List<UIImage>                  HpItemList = new List<UIImage>();

    //============================排行以关卡显示========================
    private UIText                         curPass;

    //============================附加道具栏道具道具======================
    private Transform                      propCDGrid;
    /// <summary>
    /// Template for timed prop indicators, which PropCDFun clones into propCDGrid.
    /// </summary>
    private GameObject                     propCDObj;

    protected const float                  AttackBossLimitTime = 3f;
    /// <summary>
    /// Seconds left to beat the boss, loaded from the pass's TimeBoss in ShowBossInfo. LateUpdate
    /// counts it down only while it is positive.
    /// </summary>
    private float                          countDownTime;

    public TDSkillElement                  SkillBtn
    {
        get
        {
            return m_SkillBtn;
        }
    }

    public TDSkillElement                  PropBtn
    {
        get
        {
            return m_PropBtn;
        }
    }

    /// <summary>
    /// Caches every widget by hierarchy path, once. A renamed or moved child makes GetElement or
    /// transform.Find fail here, so every path must match the prefab.
    /// </summary>
    protected override void                OnCreate()
    {
        base.OnCreate();

        GetElement<UIButton>("Common/PauseBtn").OnBindEventClick(OnBtnPauseClick);

        m_AttackPanel   = transform.Find("Attack").gameObject;
        m_EnemyHpSlider = GetElement<UIImage>("Attack/EnemySlider").GetComponent<UISlider>();
        m_EnemyHpSlider.gameObject.SetActive(false);
        m_EnemyHpText   = GetElement<UIText>("Attack/EnemyHP"); 
        m_EnemyHpText.gameObject.SetActive(false);
        m_EnemyName     = GetElement<UIText>("Attack/Title/Des");
        m_EnemyName.SetText(string.Empty);
        m_CountDownText = GetElement<UIText>("Attack/CountDown");       
        m_CountDownText.gameObject.SetActive(false);

        m_BtnAttack     = GetElement<UIButton>("Attack/BtnAttack");
        m_BtnFight      = GetElement<UIButton>("Attack/FightBtn");
        m_BtnAttack.OnBindEventClick(OnBtnAttackClick);
        // Both buttons go to one handler, which branches on the clicked object's name.
        m_BtnFight.OnBindEventClick(OnBtnAttackClick);

        m_RunPanel      = transform.Find("Run").gameObject;
        m_EndlessPanel  = transform.Find("Endless").gameObject;

        m_BossIcon      = GetElement<UIImage>("Attack/BossIcon/icon");

        HpView          = transform.Find("Common/HPSliderBG");
        HpItem          = GetElement<UIImage>("Common/HPSliderBG/HpItem");

        m_DistanceSlider       = GetElement<UIImage>("Run/DistanceSlider").GetComponent<UISlider>();
        m_Mission_01_type      = GetElement<UIImage>("Run/Info/item/Type");
        m_Mission_02_type      = GetElement<UIImage>("Run/Info/item1/Type");
        m_Mission_03_type      = GetElement<UIImage>("Run/Info/item2/Type");
        m_Mission_01_text      = GetElement<UIText>("Run/Info/item/Text");
        m_Mission_02_text      = GetElement<UIText>("Run/Info/item1/Text");
        m_Mission_03_text      = GetElement<UIText>("Run/Info/item2/Text");

        m_EndlessInfoText1     = GetElement<UIText>("Endless/Info/item/Text");
        m_EndlessInfoText2     = GetElement<UIText>("Endless/Info/item1/Text");
        m_EndlessInfoText3     = GetElement<UIText>("Endless/Info/item2/Text");

        m_SkillBtn             = GetElement<TDSkillElement>("Common/SkillBtn");
        m_ShengJiangPropCount  = GetElement<UIText>("Common/ShengJiangBtn/Count/Text");
        m_ShieldPropCount      = GetElement<UIText>("Common/ShieldBtn/Count/Text");

        m_FightText            = GetElement<UIText>("Attack/FightBtn/Count");
        m_AttackText           = GetElement<UIText>("Attack/BtnAttack/Count");

        m_PropBtn              = GetElement<TDSkillElement>("Common/ShengJiangBtn");
        m_ShieldBtn            = GetElement<TDSkillElement>("Common/ShieldBtn");

        // Insertion order follows FullStar1 to FullStar5.
        m_AtkItemsList.Add(transform.Find("Attack/AttackCountBG/AtkStars/FullStar1").GetComponent<UITweenerBase>());
        m_AtkItemsList.Add(transform.Find("Attack/AttackCountBG/AtkStars/FullStar2").GetComponent<UITweenerBase>());
        m_AtkItemsList.Add(transform.Find("Attack/AttackCountBG/AtkStars/FullStar3").GetComponent<UITweenerBase>());
        m_AtkItemsList.Add(transform.Find("Attack/AttackCountBG/AtkStars/FullStar4").GetComponent<UITweenerBase>());
        m_AtkItemsList.Add(transform.Find("Attack/AttackCountBG/AtkStars/FullStar5").GetComponent<UITweenerBase>());

        // The three gift buttons share OnBtnGiftClick, which picks the gift by the clicked
        // object's name. The Run and Endless buttons are both named LeftUpGiftBtn, so they open
        // the same gift.
        GetElement<UIButton>("Run/LeftUpGiftBtn").OnBindEventClick(OnBtnGiftClick);
        GetElement<UIButton>("Common/LeftBottomBtn").OnBindEventClick(OnBtnGiftClick);
        GetElement<UIButton>("Endless/LeftUpGiftBtn").OnBindEventClick(OnBtnGiftClick);

        m_DistanceHandelText   = GetElement<UIText>("Run/DistanceSlider/Handle Slide Area/Handle/Text");

        curPass                = GetElement<UIText>("Run/CurPass");

        propCDGrid             = transform.Find("PropCDGrid");
        propCDObj              = transform.Find("PropCDGrid/PropCD").gameObject;
    }

    /// <summary>
    /// Rebuilds the per-run state. The HP icons must exist before Initialization runs, because its
    /// HpRefresh only paints icons already in HpItemList.
    /// </summary>
    protected override void                OnShow()
    {
        base.OnShow();

        for (int i = 0; i < HpItemList.Count; i++)
        {
            Destroy(HpItemList[i].gameObject);
        }
        HpItemList.Clear();

        // Creates one icon per point of MaxHp: MaxHp 5 gives five clones parented under HpView.
        for (int i = 0;i < GameData.Instance.MaxHp;i ++)
        {
            UIImage item = Instantiate(HpItem);
            item.Create();
            item.transform.SetParent(HpView.transform);
            HpItemList.Add(item);
            // Scale is reset after reparenting, because SetParent keeps the world transform and
            // could otherwise leave the icon scaled by the canvas.
            item.transform.localScale = Vector3.one;
            item.Show();
        }

        // Relies on mCurrentType from an earlier SwitchPageType call. DistanceNext goes back to 2
        // for the new run.
        Initialization();
        DistanceNext      = 2;

        m_Role            = RoleService.Instance.GetRunningRole();

        // The watchers registered here are removed in OnHide. PropCount_Refresh is then called
        // once with null, so the current stock shows without waiting for a data change.
        BindingWatcher_OnShow();
        Skills_OnShow();
        PropCount_Refresh(null);
    
        foreach (UGUI.UITweenerBase atksTweener in m_AtkItemsList)
        {
            atksTweener.gameObject.SetActive(false);
        }

        //判断引导是否完成 未完成则关闭活动入口和暂停按钮
        if (DataCenter.Instance.PassData.PassInfo[1]<= 0)
        {
            // In this guide-unfinished case the pause button stays hidden, because Update returns
            // early under the same PassInfo[1] test.
            GetElement<UIButton>("Common/LeftBottomBtn").Hide();
            GetElement<UIButton>("Run/LeftUpGiftBtn").Hide();
            GetElement<UIButton>("Common/PauseBtn").Hide();
        }
        else
        {
            GetElement<UIButton>("Common/LeftBottomBtn").Show();
            GetElement<UIButton>("Run/LeftUpGiftBtn").Show();
            GetElement<UIButton>("Common/PauseBtn").Show();
        }

        // The in-game gift popup is scheduled only when GiftPopUp_Function does not return 1 and
        // curGamePass is above 0.
        if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() != 1 && DataCenter.Instance.PassData.curGamePass > 0)
        {
            // Runs after DelayTask's wait of 25. The gift ID is fetched again when the wait ends,
            // and the popup is skipped if TDShopData has no entry for it.
            DelayTask.Wait(25, () =>
                {
                    if (ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.InGamePopUpGift()))
                    {
                        // The game is paused before the gift panel opens, and both callbacks only
                        // call CancelQuit.
                        TimeManager.Instance.GamePause();
                        //打开礼包页面
                        TDGiftPanelData data = new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.InGamePopUpGift(), null, () => { 
                            UICommunicator.instance.CancelQuit();
                        }, null, () => {
                            UICommunicator.instance.CancelQuit();
                        });
                        TDGiftPanel giftPanel   = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                        if(giftPanel != null)
                        {
                            giftPanel.Show();
                        }
                    }
                });
        }

        // The endless counters are reset to zero here. LateUpdate and PropDetailInfo overwrite
        // them during the run.
        curPass.SetText(string.Format("第 {0} 关",DataCenter.Instance.PassData.curGamePass));
        m_EndlessInfoText1.SetText(string.Format("奔跑距离    {0}", 0));
        m_EndlessInfoText2.SetText(string.Format("获得积分    {0}", 0));
        m_EndlessInfoText3.SetText(string.Format("击败怪物    {0}", 0));
    }

    /// <summary>
    /// Undoes OnShow: destroys the HP icons, unregisters the watchers and stops coroutines.
    /// </summary>
    protected override void                OnHide()
    {
        base.OnHide();

        for (int i = 0; i < HpItemList.Count; i++)
        {
            Destroy(HpItemList[i].gameObject);
        }
        HpItemList.Clear();

        BindingWatcher_OnHide();

        // Stops atkBtnShowTime, SkillEnd and waitforzhadan on this panel; if waitforzhadan is cut
        // off, bombs stay off until ShowBossInfo sets iscreatzhandan again. The next line stops
        // every coroutine on DelayTask.Instance, including ones other code started. PropCD
        // countdowns run on GameInterface, so neither call touches them.
        StopAllCoroutines();
        DelayTask.Instance.StopAllCoroutines();
    }

    /// <summary>
    /// Plays the click sound and shows TDPausPanel if the current game state returns one.
    /// </summary>
    private void                           OnBtnPauseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0.0f);
        //显示暂停界面
        TDPausPanel page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPausPanel>();
        if (page != null)
        {
            page.Show();
        }
    }

    /// <summary>
    /// Pauses the game and opens a gift panel whose ID depends on the clicked button's name:
    /// LeftUpGiftBtn gives 26, LeftBottomBtn gives 28, and any other name leaves 0.
    /// </summary>
    private void                           OnBtnGiftClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0.0f);

        TimeManager.Instance.GamePause();

        int id = 0;

        if(go.name.Equals("LeftUpGiftBtn"))
        {
            id = 26;
            // Each branch also records an analytics event.
            Umeng.Analytics.Event("game_panel_jianghuxiaoxia");
        }
        else if(go.name.Equals("LeftBottomBtn"))
        {
            id = 28;
            Umeng.Analytics.Event("game_panel_shengjiang");
        }

        //打开礼包页面
        TDGiftPanelData data = new TDGiftPanelData(id, null, () => { 
            UICommunicator.instance.CancelQuit();
        }, null, () => {
            UICommunicator.instance.CancelQuit();
        });
        TDGiftPanel giftPanel   = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        if(giftPanel != null)
        {
            giftPanel.Show();
        }
    }

    /// <summary>
    /// BtnAttack calls BossAttack, then deals 1 damage to mMonsterBase when one is set. FightBtn
    /// calls RoleAttack.
    /// </summary>
    private void                           OnBtnAttackClick(GameObject go)
    {
        if(go.name.Equals("BtnAttack"))
        {
            m_Role.BossAttack();

            // This return skips only the damage; BossAttack has already run.
            if(m_Role.mMonsterBase == null)
                return;
            m_Role.mMonsterBase.BeAtt(1);
        }
        else if(go.name.Equals("FightBtn"))
        {
            m_Role.RoleAttack();
        }
    }

    /// <summary>
    /// Only stores the type. Nothing is refreshed until the next OnShow or Initialization call.
    /// </summary>
    public void                            SwitchPageType(EGamePanelType type)
    {
        mCurrentType = type;
    }

    /// <summary>
    /// Gate for the next bomb wave. ShowBossInfo sets it, Update clears it after spawning, and
    /// waitforzhadan sets it again 3 s later, so waves repeat while the panel is enabled. OnDisable
    /// clears it.
    /// </summary>
    private bool   iscreatzhandan = false;
    /// <summary>
    /// X offsets of the left, middle and right lanes, indexed 0 to 2.
    /// </summary>
    private float[] laneX= new float[] { -RoadChecker.LANE_WIDTH,0,RoadChecker.LANE_WIDTH};
    /// <summary>
    /// Runs four independent steps each frame: bomb spawning, consuming the role's attack-button
    /// flag, advancing skillTimer, and showing or hiding the pause button.
    /// </summary>
    private void   Update()
    {
        if(iscreatzhandan)
        {
            //  生成炸弹随机函数
            int bombCount=UnityEngine.Random.Range(1,4);

            // The integer form of Random.Range(1,4) excludes its upper bound, so bombCount is 1, 2
            // or 3.
            if(bombCount==3)
            {
                // With three bombs, the lane at bigBombIndex gets the 2223 prefab and the other two get
                // 2222, so each wave has exactly one 2223.
                int bigBombIndex=UnityEngine.Random.Range(0,3);
                for (int i = 0; i < bombCount; i++)
                {
                    if(i!=bigBombIndex)
                    {
                        GameObject  bombPrefab = (GameObject)Resources.Load("Prefabs/2222");
                        GameObject bomb = GameObject.Instantiate(bombPrefab);
                        // Each bomb spawns 30 units ahead of the role and 1.5 above it, at the
                        // lane's x. The role's own x is dropped, so lanes are absolute positions.
                        bomb.transform.localPosition =new Vector3(0, m_Role.transform.position.y, m_Role.transform.position.z) + new Vector3(laneX[i], 1.5f, 30);
                        bomb.transform.Translate(Vector3.forward * Time.deltaTime);
                    }
                    else
                    {
                        GameObject  bombPrefab = (GameObject)Resources.Load("Prefabs/2223");
                        GameObject bomb = GameObject.Instantiate(bombPrefab);
                        bomb.transform.localPosition = new Vector3(0, m_Role.transform.position.y, m_Role.transform.position.z) + new Vector3(laneX[i], 1.5f, 30);
                        bomb.transform.Translate(Vector3.forward * Time.deltaTime);
                    }
                }
            }
            else if(bombCount==2)
            {
                // With two bombs, laneOffset picks adjacent lanes: 0 gives lanes 0 and 1, 1 gives lanes
                // 1 and 2. laneX[i+laneOffset] stays within the three entries.
                int laneOffset=UnityEngine.Random.Range(0,2);
                // Chooses which of the two bombs is 2223. For example, laneOffset 1 with
                // bigBombIndex 0 puts 2223 in lane 1 and 2222 in lane 2.
                int bigBombIndex = UnityEngine.Random.Range(0, 2);
                for (int i = 0; i < bombCount; i++)
                {
                    if (i != bigBombIndex)
                    {
                        GameObject bombPrefab=(GameObject)Resources.Load("Prefabs/2222");
                        GameObject bomb = GameObject.Instantiate(bombPrefab);
                        bomb.transform.localPosition = new Vector3(0, m_Role.transform.position.y, m_Role.transform.position.z) + new Vector3(laneX[i+laneOffset], 1.5f, 30);
                        bomb.transform.Translate(Vector3.forward * Time.deltaTime);
                    }
                    else
                    {
                        GameObject  bombPrefab=(GameObject)Resources.Load("Prefabs/2223");
                        GameObject bomb = GameObject.Instantiate(bombPrefab);
                        bomb.transform.localPosition = new Vector3(0, m_Role.transform.position.y,m_Role.transform.position.z)+new Vector3(laneX[i+laneOffset],1.5f,30);
                        bomb.transform.Translate(Vector3.forward*Time.deltaTime);
                    }
                }
            }
            else if(bombCount==1)
            {
                //随机生成一个，单个的
                int bombKind = UnityEngine.Random.Range(0, 2);
                // bombKind picks 2222 or 2223 with equal odds, and the lane is drawn separately
                // from 0 to 2.
                if(bombKind==0)
                {
                    GameObject bombPrefab = (GameObject)Resources.Load("Prefabs/2222");
                    GameObject bomb = GameObject.Instantiate(bombPrefab);
                    bomb.transform.localPosition = new Vector3(0, m_Role.transform.position.y, m_Role.transform.position.z) + new Vector3(laneX[UnityEngine.Random.Range(0, 3)], 1.5f, 30);
                    bomb.transform.Translate(Vector3.forward * Time.deltaTime);
                }
                else
                {
                    GameObject bombPrefab = (GameObject)Resources.Load("Prefabs/2223");
                    GameObject bomb = GameObject.Instantiate(bombPrefab);
                    bomb.transform.localPosition = new Vector3(0, m_Role.transform.position.y, m_Role.transform.position.z) + new Vector3(laneX[UnityEngine.Random.Range(0, 3)], 1.5f, 30);
                    bomb.transform.Translate(Vector3.forward * Time.deltaTime);
                }
            }
            
            // Cleared before the coroutine starts, so no wave spawns on the following frames
            // during the 3 s wait.
            iscreatzhandan = false;
            StartCoroutine(waitforzhadan());
        }

        // mAttackBtnState is a one-shot signal from the role. Clearing it here makes this block
        // run once per signal.
        if (m_Role != null && m_Role.mAttackBtnState)
        {
            m_Role.mAttackBtnState = false;
            m_BtnFight.Show();
            BL_StandData bl_StandData = CfgCollectorManager.Instance.pBossLogicStandCfgReader.GetData(0);
            // The fight button stays up for the duration in boss-logic stand config entry 0,
            // counted down by atkBtnShowTime.
            StartCoroutine(atkBtnShowTime(bl_StandData.duration));

            // At guide step 2, the guide panel plays its boss-attack hint if it is showing, and
            // player data is saved either way.
            if (DataCenter.Instance.PlayerData.TDGuideStep == 2)
            {
                TDGuidePanel tDGuidePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<TDGuidePanel>();
                if (tDGuidePanel != null && tDGuidePanel.pIsShow)
                {
                    tDGuidePanel.Attack_Boss_Show();
                }
                DataCenter.Instance.PlayerData.SaveConfigData();
            }

            // Puts the role into attack mode and repositions it. The camera rotates only while
            // mCanRotate is set, and that flag is cleared, so it rotates once.
            m_Role.mRoleAttack = true;
            m_Role.SetPosition();
            if (m_Role.mCanRotate)
            {
                m_Role.mCanRotate = false;
                m_Role.RotateCamera();
            }
        }

        // skillTimer is advanced only here, by each frame's deltaTime. It holds the deferred
        // RoleSkill call that UseSkill sets up.
        if(skillTimer!=null)
        {
            skillTimer.Update(Time.deltaTime);
        }

        // The pause button is hidden while time runs at any scale other than 1, or while screen
        // effect 10007 is active.
        if (Time.timeScale != 1.0f || ScreenEffectManager.Instance.EffectIsActive(10007))
        {
            GetElement<UIButton>("Common/PauseBtn").Hide();
        }

        else 
        {
            // With the guide unfinished the method returns, leaving the button hidden as OnShow
            // set it.
            if(DataCenter.Instance.PassData.PassInfo[1] <= 0)
            {
                return;
            }
            GetElement<UIButton>("Common/PauseBtn").Show();
        }
    }
    /// <summary>
    /// Re-arms bomb spawning 3 s after a wave. WaitForSeconds uses scaled time, so pausing the game
    /// delays it.
    /// </summary>
    IEnumerator waitforzhadan()
    {
        yield return new WaitForSeconds(3f);
        iscreatzhandan = true;
    }
    /// <summary>
    /// Updates the distance bar in Run mode, ticks the boss countdown, and accumulates the endless
    /// distance and score text.
    /// </summary>
    private void                           LateUpdate()
    {
        // The distance label only updates when the distance run (the end point's z less the
        // distance left) rises above its last value. DistanceNext is reset to 2 in OnShow, so the
        // label first updates once more than 2 m have been run.
        if ((int)(CreateSectionManager.Instance.pEndPoint.z - GameData.Instance.Distance) > DistanceNext && mCurrentType == EGamePanelType.Run)
        {
            // Example: an end-point z of 500 and a Distance of 380 give 120 metres run, and the
            // slider shows 120/500 = 0.24.
            DistanceNext = (int)(CreateSectionManager.Instance.pEndPoint.z - GameData.Instance.Distance);
            if (DistanceNext >= 0)
            {
                SliderShow(m_DistanceSlider, DistanceNext, (int)CreateSectionManager.Instance.pEndPoint.z);
                // The label shows the distance left, clamped at 0; the slider shows the distance
                // run.
                m_DistanceHandelText.SetText(string.Format("距离终点{0}米", (int)GameData.Instance.Distance >= 0 ? (int)GameData.Instance.Distance : 0));
            }
            else
                SliderShow(m_DistanceSlider, 0, 1);
        }

        //Boss关倒计时

        if(countDownTime >0 && !GameData.Instance.IsLose && m_Role != null && m_Role.mMonsterBoss!=null && !m_Role.isRebroningGoToRoad)
        {
            // The countdown ticks only while a boss exists, the player has not lost and the role
            // is not returning to the road. With 2.7 s left the label shows 2.
            countDownTime -= Time.deltaTime;
            m_CountDownText.SetText(string.Format("<color=red>{0}</color>  <color=red>{1}</color>","倒计时",(int)countDownTime));

            // Once it reaches zero, the outer test fails on later frames, so BossLotteryLose is
            // called once.
            if(countDownTime<=0)
            {
                m_CountDownText.SetText("0");
                RoleService.Instance.GetRunningRole().BossLotteryLose();
            }
        }

        //续航模式
        if(RoleService.Instance.GetRunningRole() != null)
        {
            // Distance grows by speed times frame time whenever a running role exists, in every
            // mode: speed 10 over a 0.02 s frame adds 0.2. The third endless line is refreshed
            // only by PropDetailInfo.
            GameData.Instance.EndlessRunDistance += RoleService.Instance.GetRunningRole().pCurSpeed * Time.deltaTime;
            m_EndlessInfoText1.SetText(string.Format("奔跑距离    {0}", (int)GameData.Instance.EndlessRunDistance));
            m_EndlessInfoText2.SetText(string.Format("获得积分    {0}", GameData.Instance.CurScore));
        }
    }

    /// <summary>
    /// Stops bomb waves when the panel is disabled. If the GameObject is deactivated, Unity also
    /// stops its coroutines, so waitforzhadan cannot set the flag again.
    /// </summary>
    private void                          OnDisable()
    {
        iscreatzhandan = false;
    }

    /// <summary>
    /// Adds a countdown tile for a timed prop: it clones propCDObj into the grid, attaches a PropCD
    /// and runs Refresh on GameInterface.Instance, so the panel's StopAllCoroutines in OnHide does
    /// not end it. The tile destroys itself when Refresh finishes.
    /// </summary>
    public void                           PropCDFun(int propID, float time)
    {
        GameObject tile = GameObject.Instantiate(propCDObj);
        tile.transform.SetParent(propCDGrid);
        tile.transform.localScale = Vector3.one;
        // Create and Show come before Refresh, which reads the icon and time fields that
        // PropCD.OnCreate fills.
        PropCD pcd = tile.AddComponent<PropCD>();
        pcd.Create();
        pcd.Show();
        GameInterface.Instance.StartCoroutine(pcd.Refresh(propID, time));
    }

    /// <summary>
    /// Chooses the visible panels from mCurrentType and the game mode, then repaints HP. Run mode
    /// hides the attack buttons and attack panel and shows either the Run or the Endless panel. Any
    /// other type hides both and leaves m_AttackPanel as it was.
    /// </summary>
    public void                           Initialization()
    {
        if (mCurrentType == EGamePanelType.Run)
        {
            m_BtnFight.Hide();
            m_BtnAttack.Hide();

            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
            {
                m_RunPanel.SetActive(false);
                m_EndlessPanel.SetActive(true);
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
            {
                m_RunPanel.SetActive(true);
                m_EndlessPanel.SetActive(false);
            }

            m_AttackPanel.SetActive(false);
            // In Run mode the mission slots are filled even when the Endless panel is the one
            // showing.
            MissionInfoShow(m_Mission_01_type, m_Mission_01_text, 0);
            MissionInfoShow(m_Mission_02_type, m_Mission_02_text, 1);
            MissionInfoShow(m_Mission_03_type, m_Mission_03_text, 2);
        }
        else
        {
            m_RunPanel.SetActive(false);
            m_EndlessPanel.SetActive(false);
        }

        if (mCurrentType == EGamePanelType.Lottery && DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals(Enum_BossSpaceState.Open))
        {
            m_RunPanel.SetActive(false);
        }

        HpRefresh();
    }

    /// <summary>
    /// Switches the HUD into the boss fight. It arms bomb waves, shows the boss HP bar, icon, name
    /// and countdown, and loads countDownTime from the current pass's TimeBoss. BossId must exist
    /// in BossData, and the current pass must exist in PassData.
    /// </summary>
    public void                            ShowBossInfo()
    {

        iscreatzhandan = true;
        m_EnemyHpSlider.gameObject.SetActive(true);
        m_EnemyHpText.gameObject.SetActive(true);
        m_CountDownText.gameObject.SetActive(true);
        m_BossIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", CreateLotterySpaceManager.Instance.BossId)));
        m_EnemyName.SetText(ConfigDataT<BossData>.dataMap[CreateLotterySpaceManager.Instance.BossId].name);
        SliderShow(m_EnemyHpSlider, GameData.Instance.BossCurHp, GameData.Instance.BossMaxHp);
        m_EnemyHpText.SetText(string.Format("{0}/{1}", GameData.Instance.BossCurHp, GameData.Instance.BossMaxHp));
        m_AttackPanel.SetActive(true);

        //读取Bosss攻击倒计时
        countDownTime = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].TimeBoss;
    }

    /// <summary>
    /// Counts the fight button down in whole seconds, then returns the role to running. A duration
    /// of 3.8 truncates to 3, so the label shows 3, 2 and 1 a second apart, then 0. The count ends
    /// early if the player loses, the boss is gone or the role is returning to the road.
    /// </summary>
    public IEnumerator                     atkBtnShowTime(float atkTime)
    {
        int time = (int)atkTime;
       
        while (time > 0 && !GameData.Instance.IsLose && m_Role.mMonsterBoss != null && !m_Role.isRebroningGoToRoad)
        {
            m_FightText.SetText(time.ToString());
            time--;
            yield return new WaitForSeconds(1f);
        }
        // This reset runs on every exit path: it hides the fight button, clears the attack and
        // jump flags, and restores the scale, the enter flag and the run animation.
        m_FightText.SetText("0");
        m_BtnFight.Hide();
        m_Role.mRoleAttack = false;
        m_Role.mRoleJump = false;
        m_Role.transform.localScale = Vector3.one;
        m_Role.mEnter = false;
        m_Role.AnimController.ChangeStateAnim(m_Role.AnimController.AnimationDic["RunFSM"]);
        m_Role.pCurAnimState = EnumDataDef.AnimState.Run;
        // Run speed is restored from the pass's RunRate only after DelayTask's 0.3 wait, not at
        // once.
        DelayTask.Wait(0.3f, () =>
        {
            m_Role.pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
        });
       
    }

    /// <summary>
    /// Switches the given role to the RunFSM animation after a scaled 0.4 s wait.
    /// </summary>
    private IEnumerator                    ChangeStateAnimCall(Role r)
    {
        yield return new WaitForSeconds(0.4f);
        r.AnimController.ChangeStateAnim(r.AnimController.AnimationDic["RunFSM"]);
    }

    /// <summary>
    /// Paints each icon full while its index is below CurHp. With 5 icons and CurHp 3, indexes 0 to
    /// 2 are full and 3 to 4 empty; a CurHp above the icon count fills them all.
    /// </summary>
    private void                           HpRefresh()
    {
        for(int i=0;i<HpItemList.Count;i ++)
        {
            if(i < GameData.Instance.CurHp)
            {
                HpItemList[i].SetSprit(HpFull);
            }
            else
            {
                HpItemList[i].SetSprit(HpEmpty);
            }
        }
    }

    /// <summary>
    /// Events whose UseScope is not UIScope are ignored. HP events repaint the icons, PropStar
    /// refreshes the mission or endless text for the current mode, and BossHd writes val.count into
    /// GameData.BossCurHp before redrawing the boss bar.
    /// </summary>
    public void                           PropDetailInfo(DLPropTotalInfo val)
    {
        if (val.UseScope == UseInScope.UIScope)
        {
            if (val.EventType == DLGameInfo.HP_S)
            {
                HpRefresh();
            }

            if (val.EventType == DLGameInfo.HP_M)
            {
                HpRefresh();
            }

            if (val.EventType == DLGameInfo.HP_Add)
            {
                HpRefresh();
            }

            if (val.EventType == DLGameInfo.PropStar)
            {
                if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
                {
                    MissionInfoShow(m_Mission_01_type, m_Mission_01_text, 0);
                    MissionInfoShow(m_Mission_02_type, m_Mission_02_text, 1);
                    MissionInfoShow(m_Mission_03_type, m_Mission_03_text, 2);
                }
                else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
                {
                    m_EndlessInfoText1.SetText(string.Format("奔跑距离    {0}", (int)GameData.Instance.EndlessRunDistance));
                    m_EndlessInfoText2.SetText(string.Format("获得积分    {0}", GameData.Instance.CurScore));
                    m_EndlessInfoText3.SetText(string.Format("击败怪物    {0}", GameData.Instance.KillMasterNum));
                }
            }

            if (val.EventType == DLGameInfo.UIScore)
            {
            }

            if (val.EventType == DLGameInfo.BossHd)
            {
                // This handler is where the boss's current HP is stored, so the bar, the label and
                // GameData stay in step.
                GameData.Instance.BossCurHp = val.count;
                m_EnemyHpText.SetText(string.Format("{0}/{1}", GameData.Instance.BossCurHp, GameData.Instance.BossMaxHp));
                SliderShow(m_EnemyHpSlider, GameData.Instance.BossCurHp, GameData.Instance.BossMaxHp);
            }
        }
    }

    /// <summary>
    /// Reads the mission ID at the given index of the current pass's missionID list, sets the icon
    /// from TDPassMissionType, and builds a current/target string from the counter that ID maps to.
    /// </summary>
    private void                          MissionInfoShow(UIImage image, UIText text, int index)
    {
        PassDataHandle passHandle = DataCenter.Instance.PassData;
        image.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", ConfigDataT<TDPassMissionType>.dataMap[ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionID[index]].icon)));
        string info = string.Empty;

        // IDs 1 to 9 each select a GameData counter, and any other ID leaves info empty. ID 1 with
        // a KillMasterNum of 4 and a missionValue of 10 gives 4/10.
        switch (ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionID[index])
        {
            case 1:
                info = string.Format("{0}/{1}", GameData.Instance.KillMasterNum, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 2:
                info = string.Format("{0}/{1}", GameData.Instance.CurScore, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 3:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Huluobo, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 4:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Putao, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 5:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Xiangjiao, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 6:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Xiguapian, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 7:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Yumi, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 8:
                info = string.Format("{0}/{1}", GameData.Instance.SpecStar_Jinxing, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
            case 9:
                info = string.Format("{0}/{1}", GameData.Instance.KillBossNum, ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionValue[index]);
                break;
        }

        // missionContent is used as a format string, so its {0} receives info.
        text.SetText(string.Format(ConfigDataT<TDPassMissionType>.dataMap[ConfigDataT<PassData>.dataMap[passHandle.curGamePass].missionID[index]].missionContent, info));
    }

    /// <summary>
    /// Sets the slider to CurValue divided by MaxValue as a float, so 30 of 120 gives 0.25; the
    /// cast keeps integer division from truncating the result to 0.
    /// </summary>
    public void                           SliderShow(UISlider slider, int CurValue, int MaxValue)
    {
        slider.SetValue((float)CurValue / MaxValue);
    }

    /// <summary>
    /// The weapon skill's cooldown is the TDRoleSkill base reduced by the weapon level's CD
    /// fraction: a base of 20 and a CD of 0.25 give 15. Both the ShengJiang and shield buttons use
    /// shieldPropCD. All three buttons are hidden while the guide is unfinished.
    /// </summary>
    private void                          Skills_OnShow()
    {
        // ------------- 解锁系统 ------------------
        RoleDataHandle roleHandle = DataCenter.Instance.RoleDataHandle;
        int skillID             = ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].weaponId].SkillID;
        int weaponAttrID        = roleHandle.EquipmentIdWithLevel(ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].weaponId); 
        float baseCD            = ConfigDataT<TDRoleSkill>.dataMap[skillID].value;
        Skill_Init(m_SkillBtn, baseCD - baseCD * ConfigDataT<TDEquipmentAttr>.dataMap[weaponAttrID].CD, skillID);
        Skill_Init(m_PropBtn, SingletonNoMono<TDGameGlobalData>.Instance.shieldPropCD, 60010);
        Skill_Init(m_ShieldBtn, SingletonNoMono<TDGameGlobalData>.Instance.shieldPropCD, (int)EnumDataDef.TDPropDataName.ownshield);
        if(DataCenter.Instance.PassData.PassInfo[1] <= 0)
        {
            m_PropBtn.Hide();
            m_ShieldBtn.Hide();
            m_SkillBtn.Hide();
        }
    }

    /// <summary>
    /// Shows the stock of prop 60010 and of the shield, capped at 99, so 150 displays as 99.
    /// BindingWatcher also calls it when player data changes.
    /// </summary>
    private void                         PropCount_Refresh(object param)
    {
        if (DataCenter.Instance.PlayerData.TDPropDataInfo[60010] > 99)
            m_ShengJiangPropCount.SetText("99");
        else
            m_ShengJiangPropCount.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[60010].ToString());

        if (DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownshield] > 99)
            m_ShieldPropCount.SetText("99");
        else
            m_ShieldPropCount.SetText(DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownshield].ToString());
    }

    /// <summary>
    /// Acts only in Run mode, where it shows the button, wires OnSkillsClick and sets the cooldown
    /// and ID. In any other type the button is left as it was.
    /// </summary>
    private void                         Skill_Init(TDSkillElement _skill, float CDTime, int id)
    {
        if (mCurrentType == EGamePanelType.Run)
        {
            _skill.Show();
            _skill.OnSkillClick = OnSkillsClick;
            _skill.SkillProp_Init(CDTime, id);
        }
    }

    /// <summary>
    /// Dispatches by the clicked object's name. After a win or a loss, a press plays the sound and
    /// does nothing else.
    /// </summary>
    private void                     OnSkillsClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0.0f);
        if (GameData.Instance.IsLose || GameData.Instance.IsWin)
            return;
        if (go.name.Equals("SkillBtn"))
        {
            Umeng.Analytics.Event("game_panel_jineng");
            UseSkill(m_SkillBtn);
        }

        else if (go.name.Equals("ShengJiangBtn"))
        {
            Umeng.Analytics.Event("game_panel_feiting");
            UseSkill(m_PropBtn);
        }

        else if (go.name.Equals("ShieldBtn"))
        {
            Umeng.Analytics.Event("game_panel_shield");
            UseSkill(m_ShieldBtn);
        }
    }

    /// <summary>
    /// In Run mode it sets the role's Skill flag, and SkillEnd clears it at the end of the frame.
    /// In the open boss stage it damages the boss by a share of the pass's bossHP: type 0 deals a
    /// tenth and type 1 an eighth, so a bossHP of 400 gives 40 or 50.
    /// </summary>
    private void KillAllObstacl(int type)
    {
        if (mCurrentType == EGamePanelType.Run)
        {
            RoleService.Instance.GetRunningRole().Skill = true;
            StartCoroutine(SkillEnd());
        }
        //Boss 战中 关闭显示
        else if (mCurrentType == EGamePanelType.Lottery && DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals(Enum_BossSpaceState.Open))
        {
            if (type == 0)
            {

                if (ConfigDataT<BossData>.dataMap.ContainsKey(CreateLotterySpaceManager.Instance.BossId))
                {
                    BossData bo = ConfigDataT<BossData>.dataMap[CreateLotterySpaceManager.Instance.BossId];
                    if (bo != null)
                    {
                        if (m_Role.mMonsterBoss != null)
                        {
                            m_Role.mMonsterBoss.BeAttack(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP / 10);
                        }
                    }
                }

            }
            else if (type == 1)
            {
                if (ConfigDataT<BossData>.dataMap.ContainsKey(CreateLotterySpaceManager.Instance.BossId))
                {
                    BossData bo = ConfigDataT<BossData>.dataMap[CreateLotterySpaceManager.Instance.BossId];
                    if (bo != null)
                    {
                        if (m_Role.mMonsterBoss != null)
                        {
                            m_Role.mMonsterBoss.BeAttack(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP / 8);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the button's cooldown, plays the sound, applies KillAllObstacl type 1, shakes the
    /// camera and plays effect 60010 five units ahead of the role.
    /// </summary>
    private void                          ShengjiangProp(TDSkillElement _prop)
    {
        _prop.CDInit();
        AudioManager.Instance.PlayAudio("feiting",RoleService.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 0.0f);
        KillAllObstacl(1);

        CameraManager.Instance.pMainCamera.pCameraLogic.Shake();
        MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform.position + Vector3.forward*5, "60010", false, false, false);
    }

    /// <summary>
    /// Starts the cooldown and calls Shield(false) on the running role.
    /// </summary>
    private void                          ShieldProp(TDSkillElement _prop)
    {
        _prop.CDInit();

        RoleService.Instance.GetRunningRole().Shield(false);
    } 

    /// <summary>
    /// Single entry point for the three buttons, which it tells apart by the prop's GameObject
    /// name. A button in the InUse state ignores the press.
    /// </summary>
    public void                           UseSkill(TDSkillElement _prop)
    {
        if (_prop.PropState == SkillElementState.InUse) 
        {
            return;
        }
        else
        {
            if (_prop.name.Equals("ShengJiangBtn"))
            {
                if (DataCenter.Instance.PlayerData.TDPropDataInfo[60010] > 0)
                {
                    // On a first use with stock, a tip explains the prop, and its confirm callback
                    // applies the prop and resumes the game without calling MinusProp. Later uses
                    // deduct one and apply it at once.
                    if (DataCenter.Instance.PlayerData.ShengjiangGuideFinished <= 0)
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "生姜飞艇来袭！可瞬间清除前方道路上的所有障碍和怪物！", () =>
                        {
                            ShengjiangProp(_prop);
                            TimeManager.Instance.GameResume();
                        });
                    }
                    else
                    {
                        DataCenter.Instance.PlayerData.MinusProp(60010, 1);
                        ShengjiangProp(_prop);
                    }
                }
                else
                {
                    // With no stock, the first use is still granted free through the tip. After
                    // that, a tip offers gift panel 25 and pauses the game on confirm.
                    if (DataCenter.Instance.PlayerData.ShengjiangGuideFinished <= 0)
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "生姜飞艇威力绝伦，看少侠初入江湖，现免费赠送一个", () =>
                        {
                            ShengjiangProp(_prop);
                            TimeManager.Instance.GameResume();
                        });
                    }
                    else
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "生姜飞艇不足", () =>
                        {
                            TimeManager.Instance.GamePause();
                            //打开礼包页面
                            TDGiftPanelData data = new TDGiftPanelData(25, null, () => { 
                                UICommunicator.instance.CancelQuit();
                            }, null, () => {
                                UICommunicator.instance.CancelQuit();
                            });
                            TDGiftPanel giftPanel   = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                            if(giftPanel != null)
                            {
                                giftPanel.Show();
                            }
                        });
                    }
                }
                // The guide counter rises on every press that gets here, whether or not the tip
                // was confirmed. Once it is above 0, the tutorial tips no longer appear.
                DataCenter.Instance.PlayerData.ShengjiangGuideFinished++;
                DataCenter.Instance.PlayerData.SaveConfigData();
            }

            else if (_prop.name.Equals("ShieldBtn"))
            {
                // Follows the same flow as ShengJiang, using the shield prop and
                // ShieldGuideFinished.
                if (DataCenter.Instance.PlayerData.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownshield] > 0)
                {
                    if (DataCenter.Instance.PlayerData.ShieldGuideFinished <= 0)
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "护盾加身！可使人物避免一次伤害", () =>
                        {
                            ShieldProp(_prop);
                            TimeManager.Instance.GameResume();
                        });
                    }
                    else
                    {
                        DataCenter.Instance.PlayerData.MinusProp((int)EnumDataDef.TDPropDataName.ownshield, 1);
                        ShieldProp(_prop);
                    }
                }
                else
                {
                    if (DataCenter.Instance.PlayerData.ShieldGuideFinished <= 0)
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "护盾可以抵挡一次伤害，看少侠初入江湖，现免费赠送一个", () =>
                        {
                            ShieldProp(_prop);
                            TimeManager.Instance.GameResume();
                        });
                    }
                    else
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "护盾不足", () =>
                        {
                            TimeManager.Instance.GamePause();
                        //打开礼包页面
                        TDGiftPanelData data = new TDGiftPanelData(25, null, () => { 
                            UICommunicator.instance.CancelQuit();
                        }, null, () => {
                            UICommunicator.instance.CancelQuit();
                        });
                        TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                            if (giftPanel != null)
                            {
                                giftPanel.Show();
                            }
                        });
                    }
                }
                DataCenter.Instance.PlayerData.ShieldGuideFinished++;
                DataCenter.Instance.PlayerData.SaveConfigData();
            }
            //神器技能处理
            else if (_prop.name.Equals("SkillBtn"))
            {
                // If the current role's weapon state is 0 and the weapon-skill guide is done, the
                // press only offers gift 33. On a press while WeaponSkillGuideFinished is still 0,
                // the skill runs regardless.
                if (DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[DataCenter.Instance.RoleDataHandle.curRoleID] == 0 && DataCenter.Instance.PlayerData.WeaponSkillGuideFinished > 0)
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ConfirmCancle, "购买神器后才能解锁神器技能哦", () =>
                    {
                        //打开礼包页面
                        TDGiftPanelData data = new TDGiftPanelData(33, null, () => { 
                            UICommunicator.instance.CancelQuit();
                        }, null, () => {
                            UICommunicator.instance.CancelQuit();
                        });
                        TDGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
                        if (giftPanel != null)
                        {
                            giftPanel.Show();
                        }
                    });
                }
                else
                {
                    // Starts the cooldown and sets isSkill, which SkillEnd later clears.
                    _prop.CDInit();
                    DataCenter.Instance.PlayerData.isSkill = true;
                    // When BTOffice returns 1, the skill resolves at once, with no audio, no cast
                    // effect and no delay.
                    if(SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1)
                    {
                        RoleSkill(null);
                    }
                    else
                    {
                        switch (DataCenter.Instance.RoleDataHandle.curRoleID)
                        {
                            case 1101:
                                AudioManager.Instance.PlayAudio("juhuajineng",RoleService.Instance.GetRunningRole().transform, false,true, EnumDataDef.AudioType.Sound, 0.0f);
                                break;
                            case 2101:
                                AudioManager.Instance.PlayAudio("tudoujineng",RoleService.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 0.0f);
                                break;
                            case 3101:
                                AudioManager.Instance.PlayAudio("qianxuejineng",RoleService.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 0.0f);
                                break;
                            case 4101:
                                AudioManager.Instance.PlayAudio("shisanjineng",RoleService.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 0.0f);
                                break;
                            case 5101:
                                AudioManager.Instance.PlayAudio("xiaoqiangjineng",RoleService.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 0.0f);
                                break;
                            default:
                                break;
                        }
                        // The effect is kept in m_SkillCastEffect so that RoleSkill can despawn it later. A
                        // second cast before RoleSkill runs would overwrite the reference to the
                        // first effect.
                        m_SkillCastEffect=MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position, ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].weaponId].SkillID.ToString(), false, false, true);

                        // The cast effect is parented to the panel at its origin. Its renderers
                        // and canvases are raised by pSortingOrder so it draws over the HUD's
                        // canvas.
                        m_SkillCastEffect.transform.SetParent(transform);
                        m_SkillCastEffect.transform.localPosition = Vector3.zero;
                        m_SkillCastEffect.transform.localScale = Vector3.one;
                        Renderer[] rs = m_SkillCastEffect.GetComponentsInChildren<Renderer>();
                        for (int i = 0; i < rs.Length; i++)
                        {
                            rs[i].sortingOrder += pSortingOrder;
                        }
                        Canvas[] cs = m_SkillCastEffect.GetComponentsInChildren<Canvas>();
                        for (int i = 0; i < cs.Length; i++)
                        {
                            cs[i].overrideSorting = true;
                            cs[i].sortingOrder += pSortingOrder;
                        }
                        // The role stops, and every HUD group is hidden until RoleSkill restores
                        // them.
                        RoleService.Instance.GetRunningRole().pCurSpeed = 0;
                        m_AttackPanel.SetActive(false);
                        m_RunPanel.SetActive(false);
                        m_EndlessPanel.SetActive(false);
                        transform.Find("Common").gameObject.SetActive(false);


                        // The delay before RoleSkill depends on the role ID. Any other role ID
                        // creates no timer, so RoleSkill is not scheduled from here.
                        if (DataCenter.Instance.RoleDataHandle.curRoleID == 1101 || DataCenter.Instance.RoleDataHandle.curRoleID == 2101)
                        {
                            skillTimer = Timer.CreateTimer(1.5f, RoleSkill);
                        }
                        else if (DataCenter.Instance.RoleDataHandle.curRoleID == 3101)
                        {
                            skillTimer = Timer.CreateTimer(1f, RoleSkill);
                        }
                        else if (DataCenter.Instance.RoleDataHandle.curRoleID == 4101)
                        {
                            skillTimer = Timer.CreateTimer(2f, RoleSkill);
                        }
                        else if (DataCenter.Instance.RoleDataHandle.curRoleID == 5101)
                        {
                            skillTimer = Timer.CreateTimer(1f, RoleSkill);
                        }
                    }
                }
                // Counted on every press that passes the InUse check, including the gift-offer
                // case.
                DataCenter.Instance.PlayerData.WeaponSkillGuideFinished++;
                DataCenter.Instance.PlayerData.SaveConfigData();
            }
        }
    }

    /// <summary>
    /// Holds the pending RoleSkill call, which Update advances. A new cast replaces it.
    /// </summary>
    Timer skillTimer;
    EffectItem m_SkillCastEffect;
    /// <summary>
    /// Resolves the weapon skill. It applies KillAllObstacl type 0, shows again the panel that fits
    /// the current context plus Common, despawns the cast effect, plays the skillID_skill effect at
    /// the role and starts SkillEnd.
    /// </summary>
    private void  RoleSkill(ParamTable abl)
    {
        KillAllObstacl(0);
        if (mCurrentType == EGamePanelType.Lottery && DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals(Enum_BossSpaceState.Open))
        {
            m_AttackPanel.SetActive(true);
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            m_EndlessPanel.SetActive(true);
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            m_RunPanel.SetActive(true);
        }
        transform.Find("Common").gameObject.SetActive(true);//Common
        RoleService.Instance.GetRunningRole().Skill = true;
        if (m_SkillCastEffect != null)
        {
            SpawnManager.Instance.DespawnEffect(m_SkillCastEffect.transform);
        }
       
        MonoSingleton<EffectManager>.Instance.PlayEffect(RoleService.Instance.GetRunningRole().transform.position, ConfigDataT<TDEquipmentData>.dataMap[ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].weaponId].SkillID.ToString() + "_skill", false, false, true);
        StartCoroutine(SkillEnd());
    }

    /// <summary>
    /// Waits until the end of the current frame, so the Skill flag stays set through that frame's
    /// updates. Then it restores the RunRate speed and clears Skill and isSkill.
    /// </summary>
    private IEnumerator                   SkillEnd()
    {
        yield return new WaitForEndOfFrame();
        RoleService.Instance.GetRunningRole().pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
        RoleService.Instance.GetRunningRole().Skill = false;
        DataCenter.Instance.PlayerData.isSkill = false;
    }
    //绑定|解绑 数据数据修改(TDProp)
    private void                          BindingWatcher_OnShow()
    {
        // Must stay paired with BindingWatcher_OnHide, which removes the same watch and the same
        // notify registration.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, PropCount_Refresh);
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
    }

    private void                          BindingWatcher_OnHide()
    {
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, PropCount_Refresh);
        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }
    //-------------------------------------------------------------------------------------
    // 游戏内道具cd

    private class                         PropCD : UIButton
    {
        /// <summary>
        /// The icon and countdown label, found on the cloned tile in OnCreate.
        /// </summary>
        UIImage                           icon;
        UIText                            time;

        protected override void OnCreate()
        {
            base.OnCreate();
            icon = GetElement<UIImage>("Icon");
            time = GetElement<UIText>("Text");
        }
        protected override void OnShow()
        {
            base.OnShow();
        }
        protected override void OnHide()
        {
            base.OnHide();
        }
        /// <summary>
        /// Runs once per frame until the time runs out or the prop's effect ends, then destroys the
        /// tile. The time parameter shadows the label field, which is why the label is reached as
        /// this.time.
        /// </summary>
        public IEnumerator Refresh(int id, float time)
        {
            icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", id)));
            bool effectActive = true;
            // The shield ends with IsShield, speed with IsSpeed and the magnet when magnetTime
            // reaches 0. IDs 60010 and 60011 leave the flag true and run out the full time.
            while(time > 0 && effectActive)
            {
                switch (id)
                {
                    case (int)EnumDataDef.TDPropDataName.ownshield: //护盾
                        effectActive = GameData.Instance.IsShield; break;
                    case 60010: //生姜飞艇
                        break;
                    case 60011: //恢复
                        break;
                    case (int)EnumDataDef.TDPropDataName.ownSpeed: //加速
                        effectActive = GameData.Instance.IsSpeed; break;
                    default:
                        if (id == (int)EnumDataDef.TDPropDataName.ownMagnet) //吸铁石
                            effectActive = GameData.Instance.magnetTime > 0;
                        else
                            break;
                        break;
                }
                // Shows the truncated seconds plus one: 2.5 shows 3秒 and 0.3 shows 1秒, so the
                // label never reads 0 while the countdown runs.
                this.time.SetText(string.Format("{0}秒", (int)time + 1));
                time -= Time.deltaTime;
                // WaitForEndOfFrame yields once per frame, which matches the per-frame deltaTime
                // decrement.
                yield return new WaitForEndOfFrame();
            }
            Destroy(gameObject);
        }
    }
}
