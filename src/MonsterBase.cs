using UnityEngine;
using System.Collections;
using System;
using EnumDataDef;
using UnityEngine.UI;

/// <summary>
/// 怪物Boss类,继承自障碍物类
/// </summary>
public abstract class MonsterBase : ObstacleBase
{

    /// <summary>
    /// 攻击限定时间
    /// </summary>
    [SerializeField]
    public int AttackLimitTime = 3;
    /// <summary>
    /// 行为类型
    /// </summary>
    [SerializeField]
    public EMonsterBehaviour mBehaviour = EMonsterBehaviour.Stand;
    /// <summary>
    /// 怪物血值
    /// </summary>
    [SerializeField]
    public int mMonsterHp;
    /// <summary>
    /// Working HP, refilled from mMonsterHp on every init, so damage never changes the configured
    /// value.
    /// </summary>
    private int mCurrentHp;
    [SerializeField]
    public float mRunSpeed;
    [SerializeField]
    public float mPlayActionDistance = 100;
    /// <summary>
    /// 间隔时间
    /// </summary>
    [SerializeField]
    public float mDropItemInterval = 3;
    /// <summary>
    /// 攻击距离
    /// </summary>
    [SerializeField]
    public float mReadyAttackDis = 20;
    [SerializeField]
    public float mRunAttackDis = 6;
    /// <summary>
    /// Vertical tolerance for the side attack.
    /// </summary>
    private float mShortAttackDisY = 3;
    /// <summary>
    /// 死亡飞走延时
    /// </summary>
    [SerializeField]
    public float mFlyAwayDelay = 0.1f;
    /// <summary>
    /// 怪物击杀得分
    /// </summary>
    [SerializeField]
    public int mKillGetScore = 100;
    /// <summary>
    /// 开始动作
    /// </summary>
    private bool mStartAction = false;
    /// <summary>
    /// 逻辑
    /// </summary>
    private DLMonsterLogic mMonsterLogic;
    /// <summary>
    /// 警戒效果粒子
    /// </summary>
    private ParticleSystem mEffectParticle;

    private float mShortAttackDis = 3;



    [HideInInspector]
    public bool mIsChecking;

    public MonsterBase()
        : base()
    {
        mItemType = EItemType.Monster;

    }

    /// <summary>
    /// An unlisted behaviour returns early, which skips the warning effect setup, the HP refill and
    /// base.OnInit.
    /// </summary>
    protected override void OnInit()
    {
        mStartAction = false;
        mIsChecking = true;
        switch (mBehaviour)
        {
            case EMonsterBehaviour.Stand:
                mMonsterLogic = new DLML_Stand();
                break;
            case EMonsterBehaviour.RunAway:
                mMonsterLogic = new DLML_RunAway();
                break;
            case EMonsterBehaviour.DropObstacle:
                mMonsterLogic = new DLML_DropObstacle();
                break;
            default:
                return;
        }
        mMonsterLogic.AttachMonster(this);
        mMonsterLogic.Init();

        if (null != mWarningEffect)
        {
            mEffectParticle = mWarningEffect.gameObject.GetComponentInChildren<ParticleSystem>();
            mWarningEffect.gameObject.SetActive(false);
        }
        mCurrentHp = mMonsterHp;
        base.OnInit();
    }

    protected override void OnItemUpdate(float deltaTime)
    {
        base.OnItemUpdate(deltaTime);

        if (mMonsterLogic != null)
        {
            mMonsterLogic.Update(deltaTime);
        }
    }

    private const string EFFECT_PATH = "Prefabs/DLEffects/{0}";
    private const string HongLaJiao_Expose = "Honglajiao_Expose";
    private const string Hetao_Expose = "Hetao_Expose";
    private GameObject effect;
    /// <summary>
    /// deltaDis is the monster relative to the role. Positive z means the role has already passed
    /// it.
    /// </summary>
    protected override void OnGetItem(Vector3 deltaDis)
    {
        Role r = RoleService.Instance.GetRunningRole();
        if (null == r)
        {
            return;
        }
        if (deltaDis.z > 0)
        {//相对于角色来说 物体Z 大于0 认为 物体运动到角色的背面
            return;
        }

        // With the skill active, any active monster within 40 units ahead is defeated whatever its
        // lane.
        if (mIsActive && r.Skill && deltaDis.z > -40)
        {
            StartCoroutine(DeadFlyAway());
            mIsActive = false;

            GameData.Instance.KillMasterNum++;
            MonoSingleton<PropManager>.Instance.PropDetailItem(new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 0, 0, 0, 0));
            return;
        }

        if (mIsActive)
        {
            if (mMonsterLogic != null)
            {
                bool checkaction = false;
                // Every listed behaviour uses the same UpdateDistance test. Other behaviours never
                // set checkaction.
                switch (mBehaviour)
                {
                    case EMonsterBehaviour.RunAway:
                    case EMonsterBehaviour.DropObstacle:
                        if (mMonsterLogic.UpdateDistance(Misc.Abs(deltaDis.z), mReadyAttackDis))
                        {
                            checkaction = true;
                        }
                        break;
                    case EMonsterBehaviour.Stand:
                        if (mMonsterLogic.UpdateDistance(Misc.Abs(deltaDis.z), mReadyAttackDis))
                        {
                            checkaction = true;
                        }
                        break;
                }

                // Same lane means within 1 unit in x.
                if (Misc.Abs(deltaDis.x) < 1 && checkaction)
                {

                    if (Misc.MonsDisAbs(deltaDis.x) <= 0.3f) //怪物 z轴与0的距离  吃道具之后减
                    {
                        // While dashing, the base item handling replaces the fight.
                        if (GameData.Instance.DashTime > 0f)
                        {
                            base.OnGetItem(deltaDis);
                        }
                        else
                        {
                            switch (r.pCurAnimState)
                            {
                                case EnumDataDef.AnimState.Down:
                                    // WaitForAttack adds the kill score.
                                    StartCoroutine(WaitForAttack());
                                    // Deactivated at once, so later frames skip this monster
                                    // during the delayed kill.
                                    mIsActive = false;
                                    break;
                                // Jumping and the bed states pass through without contact.
                                case EnumDataDef.AnimState.bed1:
                                case EnumDataDef.AnimState.bed2:
                                case EnumDataDef.AnimState.Jump:
                                    break;
                                default:
                                    CheckRoleAndMonsterDis(deltaDis);
                                    break;
                            }
                        }
                    }
                    else if (Misc.Abs(deltaDis.z) <= mShortAttackDis && Misc.Abs(deltaDis.y) < mShortAttackDisY)
                    {
                        // The monster hits only on the side given by ChangerSide: -1 needs
                        // positive x and 1 needs negative x. Any other value does nothing.
                        switch (r.ChangerSide)
                        {
                            case -1:
                                if (deltaDis.x > 0)
                                {
                                    RoleAttack(r);
                                }
                                break;
                            case 1:
                                if (deltaDis.x < 0)
                                {
                                    RoleAttack(r);
                                };
                                break;
                        }
                    }
                }

            }
            else
            {//非逻辑状态做一个开始标记 防止逻辑 由于退出逻辑时间而 不执行开始
                if (!mStartAction)
                {
                    mStartAction = true;
                }
            }
        }
    }

    /// <summary>
    /// The role is sent back to RunFSM 0.4 s after the hit. The monster is removed after
    /// mFlyAwayDelay.
    /// </summary>
    void RoleAttack(Role r)
    {
        //怪物攻击人物
        r.BossAttack();
        StartCoroutine(ChangeStateAnimCall(r));
        StartCoroutine(WaitForAttack());
        mIsActive = false;
    }

    /// <summary>
    /// Convert.ToInt32 rounds half to even, not up. For example, 2.5 gives 2 and 2.6 gives 3, and
    /// the sign of mPos is dropped.
    /// </summary>
    private bool GetCeilinng(float mPos, float mFixed)     //去小数向上取
    {
        int PosFloor = System.Math.Abs(Convert.ToInt32(mPos));
        int FixFloor = Convert.ToInt32(mFixed);
        if (PosFloor > FixFloor)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 检查人物和怪物距离(跳砸怪物用)
    /// </summary>
    /// <param name="dis"> 角色与怪物相对位置</param>
    void CheckRoleAndMonsterDis(Vector3 dis)
    {
        //角色下滑时怪物攻击动画
        if (Misc.Abs(dis.z) > 2f && Misc.Abs(dis.z) <= 3f)
        {
            if (mId.Equals(103) || mId.Equals(104))
            {
                mMonsterLogic.OnAttack();  //一直攻击
            }

        }
        //非下滑挨打动画
        if (Misc.Abs(dis.z) <= 2f)
        {
            NormalRoleBeHit();
        }
    }

    /// <summary>
    /// Every call plays the hurt animation. At HP 0 or below, the UI is switched from the attack
    /// panel back to the run panel.
    /// </summary>
    public void BeAtt(int hpDecrease)
    {
        if (mMonsterLogic != null)
        {
            mCurrentHp -= hpDecrease;
            mMonsterLogic.PlayHurt();
            if (mCurrentHp <= 0)
            {
                var page = UIManager.Instance.GetUIPage<TDGamePanel>();
                page.m_BtnAttack.Hide();
                page.m_AttackPanel.SetActive(false);
                page.m_RunPanel.SetActive(true);
                StartCoroutine(BeHitForDead());
            }
        }
    }

    private IEnumerator ChangeStateAnimCall(Role r)
    {
        yield return new WaitForSeconds(0.4f);
        r.AnimController.ChangeStateAnim(r.AnimController.AnimationDic["RunFSM"]);
    }

    /// <summary>
    /// 碰撞掉血
    /// </summary>
    public void NormalRoleBeHit()
    {
        StartCoroutine(DeadFlyAway());
        // Clamps the cost to at least 1.
        if (mHitCostHP <= 1)
        {
            mHitCostHP = 1;
        }
        // Id 106 uses the hetaoKill death mode, and every other id uses monsterKill.
        if (mId == 106)
        {
            RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.hetaoKill, 1);
        }
        else
        {
            RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.monsterKill, 1);
        }
        mIsActive = false;
    }

    /// <summary>
    /// 创建警戒特效
    /// </summary>
    public GameObject CreateEffect(Transform target, string key)
    {
        // For example, key Hetao_Expose loads Prefabs/DLEffects/Hetao_Expose. Returns null if the
        // prefab is not found.
        GameObject prefab = Resources.Load<GameObject>(string.Format(EFFECT_PATH, key));
        if (prefab != null)
        {
            GameObject go = GameObject.Instantiate(prefab);
            go.transform.parent = target;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            return go;
        }
        return null;
    }

    /// <summary>
    /// 显示警戒提示特效
    /// </summary>
    public void ShowWarnningEffect()
    {
        if (null != mWarningEffect)
        {
            mWarningEffect.gameObject.SetActive(true);
            if (null != mEffectParticle)
            {
                // Stop before Play makes the effect restart from the beginning if it is already
                // playing.
                mEffectParticle.Stop();
                mEffectParticle.Play(true);
            }
        }
    }

    private IEnumerator DeadFlyAway()
    {
        yield return new WaitForSeconds(mFlyAwayDelay);

        if (mMonsterLogic != null)
        {
            mMonsterLogic.OnDead();
        }
        FlyAway();
    }

    /// <summary>
    /// Counts the kill and shows the star, but never calls FlyAway.
    /// </summary>
    private IEnumerator BeHitForDead()
    {
        yield return new WaitForSeconds(mFlyAwayDelay);

        if (mMonsterLogic != null)
        {
            GameData.Instance.KillMasterNum++;
            MonoSingleton<PropManager>.Instance.PropDetailItem(new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 0, 0, 0, 0));
        }
    }

    private IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(mFlyAwayDelay);
        if (mMonsterLogic != null)
        {
            mMonsterLogic.OnDead();
            GameData.Instance.KillMasterNum++;

            if (ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillID == 9401 
              && DataCenter.Instance.RoleDataHandle.RoleLevelDic[DataCenter.Instance.RoleDataHandle.curRoleID] >= ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillLockGrade)
            {
                GameData.Instance.AddScore(mKillGetScore * 2, 0);
            }
            else
            {
                GameData.Instance.AddScore(mKillGetScore, 0);
            }
            MonoSingleton<PropManager>.Instance.PropDetailItem(new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 0, 0, 0, 0));

            // The perfect panel is only shown once the guide step is past 1.
            if (DataCenter.Instance.PlayerData.TDGuideStep > 1)
            {
                TDPerfectUIPanel infoScreen = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPerfectUIPanel>(null, null);
                if (null != infoScreen)
                {
                    infoScreen.Show();
                    infoScreen.PlayAnimation();
                }
            }
        }
        // Runs even when the logic is gone.
        FlyAway();
    }

    protected override void OnRecycle()
    {
        base.OnRecycle();
        if (mMonsterLogic != null)
        {
            mMonsterLogic.Destroy();
        }
        // Cleared after Destroy, so the delayed coroutines see null and skip the logic calls.
        mMonsterLogic = null;

        MonsterManager.Instance.UnregisterMonster(this);
    }

    protected override void FlyAway()
    {
        base.FlyAway();
        AudioManager.Instance.PlayAudio("enemyFly", CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);
    }
}
