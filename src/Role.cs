using UnityEngine;

/// <summary>
/// The running character (the script of the role prefab "Prefabs/Characters/{id}"). It runs along
/// +z at pCurSpeed, changes between the three lanes of its road, jumps and slides on the player's
/// swipes (PlayerControlManager → IGesture), takes hits, and ends the run: GameData.CalDistance
/// (normal level) calls Win, GameData.MinusHp at 0 HP calls Lose, the revive panel calls Reborn.
/// Movement is position maths in Update with Time.deltaTime; the ground is the layer-13 road under
/// the role, or y 0 when none is found.
/// </summary>
public class Role : MonoBehaviour, IGesture
{
    private const float LANE_CHANGE_SPEED = 20f;        // x units per second
    private const float JUMP_HEIGHT = 2.6f;
    private const float JUMP_TIME = 0.7f;               // take-off to landing
    private const float SLIDE_TIME = 0.8f;
    private const float FALL_START_SPEED = 5f;          // falling from a reborn point
    private const float FAST_FALL_SPEED = 30f;          // a slide swipe in the air
    private const float FALL_GRAVITY = 40f;
    private const float FLY_HEIGHT = 3f;
    private const float FLY_RISE_SPEED = 10f;
    private const float REBORN_INVINCIBLE_TIME = 2f;
    private const float DEFAULT_PROP_TIME = 10f;        // when TDPropData has no basisTime
    private const float BOSS_ATTACK_DISTANCE = 4f;      // SetPosition: the role stops this far before the boss
    private const float BOSS_APPROACH_SPEED = 40f;
    private const float BOSS_ATTACK_REACH = 6f;         // RoleAttack hits the boss within this z distance
    private const int BOSS_ATTACK_DAMAGE = 3;           // as GetItemChecker's layer-19 hit
    private const int GROUND_LAYER_MASK = 1 << 13;

    public bool Skill;
    public bool mEnter;
    public bool mRoleAttack;
    public bool mAttackBtnState;
    public bool mCanRotate;
    public bool mRoleJump;
    public bool isRebroningGoToRoad;
    public float InvincibleTime;
    /// <summary>
    /// Direction of the lane change in progress: -1 left, 1 right, 0 none.
    /// </summary>
    public int ChangerSide;

    public float pCurSpeed { get; set; }
    public EnumDataDef.AnimState pCurAnimState { get; set; }
    public RoadChecker pRoadChecker { get; private set; }
    public RoleAnimController AnimController { get; private set; }
    public Animator RoleAnimator { get; private set; }
    public MonsterBoss mMonsterBoss { get; set; }
    public MonsterBase mMonsterBase { get; set; }

    private int mLane;
    private bool mRunning;
    private bool mDead;
    private bool mWin;
    private bool mFly;
    private bool mJumping;
    private float mJumpTime;
    private float mJumpBaseY;
    private bool mFalling;
    private float mFallSpeed;
    private bool mSlideOnLanding;
    private float mSlideTime;
    private float mSpeedBackup;
    private bool mHasAttackTarget;
    private float mAttackTargetZ;
    private MonsterBoss mLastBoss;
    private ObstacleLogic mLastBossLogic;

    private void Awake()
    {
        RoleAnimator = GetComponent<Animator>();
        if (null == RoleAnimator)
        {
            RoleAnimator = gameObject.AddComponent<Animator>();
        }
        AnimController = new RoleAnimController(this, RoleAnimator);
        pRoadChecker = new RoadChecker();
        pRoadChecker.ResetRoadPos(transform.position);
        pCurAnimState = EnumDataDef.AnimState.Run;
        mCanRotate = true;
        mRunning = true;
        AnimController.ChangeStateAnim(RoleAnimController.RUN);
    }

    private void OnEnable()
    {
        PlayerControlManager.Instance.RegisterNotify(this);
    }

    private void OnDisable()
    {
        PlayerControlManager.Instance.UnRegisterNotify(this);
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime <= 0f)
        {
            return;
        }
        AnimController.Update(deltaTime);
        UpdateTimers(deltaTime);
        if (!mRunning)
        {
            return;
        }
        UpdateMove(deltaTime);
        UpdateBossFight();

        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (null != gs && gs.pGameState == EGameState.GSGame && !GameData.Instance.IsLose)
        {
            // Ends the level with Win 4 units past the end point.
            GameData.Instance.CalDistance(transform.position.z);
        }
    }

    #region Input

    public void onDoGesture(EGestureType gesture)
    {
        if (!mRunning)
        {
            return;
        }
        switch (gesture)
        {
            case EGestureType.Left:
                MoveLeftOrRight(-1);
                break;
            case EGestureType.Right:
                MoveLeftOrRight(1);
                break;
            case EGestureType.Up:
                Jump();
                break;
            case EGestureType.Down:
                Slide();
                break;
        }
    }

    /// <summary>
    /// One lane to the right (dir > 0) or left (dir < 0), kept on the road's three lanes.
    /// </summary>
    public void MoveLeftOrRight(int dir)
    {
        if (dir == 0)
        {
            return;
        }
        int side = dir > 0 ? 1 : -1;
        int lane = Mathf.Clamp(mLane + side, RoadChecker.MIN_LANE, RoadChecker.MAX_LANE);
        if (lane == mLane)
        {
            return;
        }
        mLane = lane;
        ChangerSide = side;
    }

    private void Jump()
    {
        if (mFly || mJumping || mFalling)
        {
            return;
        }
        mJumping = true;
        mJumpTime = 0f;
        mJumpBaseY = GetGroundHeight(transform.position);
        mSlideTime = 0f;
        mRoleJump = true;
        pCurAnimState = EnumDataDef.AnimState.Jump;
    }

    /// <summary>
    /// On the ground: slide. In the air: drop fast, then slide on landing.
    /// </summary>
    private void Slide()
    {
        if (mFly)
        {
            return;
        }
        if (mJumping || mFalling)
        {
            mJumping = false;
            mFalling = true;
            mFallSpeed = Mathf.Max(mFallSpeed, FAST_FALL_SPEED);
            mSlideOnLanding = true;
            return;
        }
        StartSlide();
    }

    private void StartSlide()
    {
        pCurAnimState = EnumDataDef.AnimState.Down;
        mSlideTime = SLIDE_TIME;
    }

    #endregion

    #region Movement

    private void UpdateMove(float deltaTime)
    {
        Vector3 pos = transform.position;

        if (mHasAttackTarget)
        {
            pos.z = Mathf.MoveTowards(pos.z, mAttackTargetZ, BOSS_APPROACH_SPEED * deltaTime);
            if (pos.z >= mAttackTargetZ || !mRoleAttack)
            {
                mHasAttackTarget = false;
            }
        }
        else if (!GameData.Instance.WinStop)
        {
            pos.z += pCurSpeed * deltaTime;
        }

        float laneX = pRoadChecker.GetLaneX(mLane);
        pos.x = Mathf.MoveTowards(pos.x, laneX, LANE_CHANGE_SPEED * deltaTime);
        if (pos.x == laneX)
        {
            ChangerSide = 0;
        }

        float ground = GetGroundHeight(pos);
        if (mFly)
        {
            pos.y = Mathf.MoveTowards(pos.y, ground + FLY_HEIGHT, FLY_RISE_SPEED * deltaTime);
        }
        else if (mJumping)
        {
            mJumpTime += deltaTime;
            if (mJumpTime >= JUMP_TIME)
            {
                pos.y = ground;
                OnLand();
            }
            else
            {
                // y = v0·t − g·t²/2 with the apex JUMP_HEIGHT at JUMP_TIME / 2.
                float t = mJumpTime / JUMP_TIME;
                pos.y = Mathf.Max(ground, mJumpBaseY + 4f * JUMP_HEIGHT * (t - t * t));
            }
        }
        else if (pos.y > ground)
        {
            if (!mFalling)
            {
                mFalling = true;
                mFallSpeed = FALL_START_SPEED;
            }
            mFallSpeed += FALL_GRAVITY * deltaTime;
            pos.y -= mFallSpeed * deltaTime;
            if (pos.y <= ground)
            {
                pos.y = ground;
                OnLand();
            }
        }
        else
        {
            pos.y = ground;
            if (mFalling || isRebroningGoToRoad)
            {
                OnLand();
            }
        }

        if (pCurAnimState == EnumDataDef.AnimState.Down && mSlideTime > 0f)
        {
            mSlideTime -= deltaTime;
            if (mSlideTime <= 0f)
            {
                mSlideTime = 0f;
                pCurAnimState = EnumDataDef.AnimState.Run;
            }
        }

        transform.position = pos;
    }

    private void OnLand()
    {
        mJumping = false;
        mFalling = false;
        mFallSpeed = 0f;
        mRoleJump = false;
        isRebroningGoToRoad = false;
        if (pCurAnimState == EnumDataDef.AnimState.Jump)
        {
            pCurAnimState = EnumDataDef.AnimState.Run;
        }
        if (mSlideOnLanding)
        {
            mSlideOnLanding = false;
            StartSlide();
        }
    }

    private float GetGroundHeight(Vector3 pos)
    {
        RaycastHit hit;
        if (Physics.Raycast(pos + Vector3.up * 5f, Vector3.down, out hit, 50f, GROUND_LAYER_MASK))
        {
            return hit.point.y;
        }
        return 0f;
    }

    public Vector3 GetPos()
    {
        return transform.position;
    }

    /// <summary>
    /// Places the role; pos becomes the middle lane of its road. Above the ground it falls.
    /// </summary>
    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
        pRoadChecker.ResetRoadPos(pos);
        mLane = 0;
        ChangerSide = 0;
        mJumping = false;
        mFalling = false;
        mFallSpeed = 0f;
        mSlideOnLanding = false;
        mSlideTime = 0f;
        mRoleJump = false;
        mHasAttackTarget = false;
        pCurAnimState = EnumDataDef.AnimState.Run;
    }

    #endregion

    #region Timers and props

    private void UpdateTimers(float deltaTime)
    {
        if (InvincibleTime > 0f)
        {
            InvincibleTime = Mathf.Max(0f, InvincibleTime - deltaTime);
        }
        GameData data = GameData.Instance;
        if (data.magnetTime > 0f)
        {
            data.magnetTime = Mathf.Max(0f, data.magnetTime - deltaTime);
        }
        if (data.IsShield && data.shieldTime < float.MaxValue)
        {
            data.shieldTime -= deltaTime;
            if (data.shieldTime <= 0f)
            {
                data.shieldTime = 0f;
                data.IsShield = false;
            }
        }
        if (data.IsSpeed)
        {
            data.speedTime -= deltaTime;
            if (data.speedTime <= 0f)
            {
                CancelSpeed();
            }
        }
        if (data.DashTime > 0f)
        {
            data.DashTime = Mathf.Max(0f, data.DashTime - deltaTime);
        }
    }

    private float GetPropTime(int propId)
    {
        TDPropData prop;
        if (ConfigDataT<TDPropData>.dataMap.TryGetValue(propId, out prop) && null != prop && prop.basisTime > 0)
        {
            return prop.basisTime;
        }
        return DEFAULT_PROP_TIME;
    }

    /// <summary>
    /// Shield against one hit, for the shield prop's time (forever: until a hit).
    /// </summary>
    public void Shield(bool forever)
    {
        GameData.Instance.IsShield = true;
        GameData.Instance.shieldTime = forever ? float.MaxValue : GetPropTime((int)EnumDataDef.TDPropDataName.ownshield);
    }

    /// <summary>
    /// Runs at speed for time seconds, then back to the speed it had.
    /// </summary>
    public void Speed(float time, float speed)
    {
        GameData data = GameData.Instance;
        if (!data.IsSpeed)
        {
            mSpeedBackup = pCurSpeed;
        }
        data.IsSpeed = true;
        data.speedTime = time;
        if (speed > 0f)
        {
            pCurSpeed = speed;
        }
        AnimController.ChangeStateAnim(RoleAnimController.DASH);
    }

    public void CancelSpeed()
    {
        GameData data = GameData.Instance;
        if (!data.IsSpeed)
        {
            return;
        }
        data.IsSpeed = false;
        data.speedTime = 0f;
        pCurSpeed = mSpeedBackup;
        AnimController.ChangeStateAnim(RoleAnimController.RUN);
    }

    /// <summary>
    /// Flies FLY_HEIGHT above the road (bonus run): no jumps or slides.
    /// </summary>
    public void Fly()
    {
        mFly = true;
        mJumping = false;
        mFalling = false;
        pCurAnimState = EnumDataDef.AnimState.Run;
        GameData.Instance.FlyUseNum++;
        AnimController.ChangeStateAnim(RoleAnimController.DASH);
    }

    /// <summary>
    /// Magnet for the prop's time: Section pulls items from 20 units.
    /// </summary>
    public void Magnet(int propId)
    {
        GameData.Instance.magnetTime = GetPropTime(propId);
        GameData.Instance.MagnetUseNum++;
    }

    #endregion

    #region Hits, attacks and the end of the run

    /// <summary>
    /// A hit costing hp (GameData.MinusHp: 1, or all above 5000). Ignored while invincible,
    /// dashing or reviving; a shield takes the hit instead.
    /// </summary>
    public void TouchObstacle(bool playHit, int hp, EnumDataDef.TDDeadMode deadMode)
    {
        GameData data = GameData.Instance;
        if (mDead || !mRunning || data.IsLose)
        {
            return;
        }
        if (InvincibleTime > 0f || data.DashTime > 0f || isRebroningGoToRoad)
        {
            return;
        }
        float invincible = SingletonNoMono<TDGameGlobalData>.Instance.roleInvincibleTime * 0.001f;
        if (data.IsShield)
        {
            data.IsShield = false;
            data.shieldTime = 0f;
            InvincibleTime = invincible;
            return;
        }
        if (playHit)
        {
            AnimController.ChangeStateAnim(RoleAnimController.BEHIT);
        }
        InvincibleTime = invincible;
        data.MinusHp(hp, deadMode);
    }

    /// <summary>
    /// The role strikes (monster contact, attack button).
    /// </summary>
    public void BossAttack()
    {
        AnimController.Attack();
    }

    /// <summary>
    /// Fight button: strikes the boss; the hit lands when it is within reach (as the role's layer-19
    /// trigger does through mEnter).
    /// </summary>
    public void RoleAttack()
    {
        mEnter = true;
        AnimController.Attack();
    }

    /// <summary>
    /// Fight window start: the role closes in on the boss and stops there.
    /// </summary>
    public void SetPosition()
    {
        pCurSpeed = 0f;
        if (null == mMonsterBoss)
        {
            return;
        }
        float targetZ = mMonsterBoss.transform.position.z - BOSS_ATTACK_DISTANCE;
        if (targetZ > transform.position.z)
        {
            mAttackTargetZ = targetZ;
            mHasAttackTarget = true;
        }
    }

    public void RotateCamera()
    {
        if (null == mMonsterBoss || null == CameraManager.Instance.pMainCamera)
        {
            return;
        }
        Camera camera = CameraManager.Instance.pMainCamera.pCamera;
        if (null != camera)
        {
            camera.transform.LookAt(mMonsterBoss.transform.position);
        }
    }

    /// <summary>
    /// Opens the fight window (mAttackBtnState, read by TDGamePanel) each time the boss starts
    /// standing, and lands RoleAttack's strike.
    /// </summary>
    private void UpdateBossFight()
    {
        MonsterBoss boss = mMonsterBoss;
        if (boss != mLastBoss)
        {
            mLastBoss = boss;
            mLastBossLogic = null;
            if (null != boss)
            {
                mCanRotate = true;
            }
        }
        if (null == boss)
        {
            return;
        }
        if (boss.mLogic != mLastBossLogic)
        {
            mLastBossLogic = boss.mLogic;
            if (mLastBossLogic is BL_Stand && !mRoleAttack)
            {
                mAttackBtnState = true;
            }
        }
        if (mEnter && Mathf.Abs(boss.transform.position.z - transform.position.z) <= BOSS_ATTACK_REACH)
        {
            mEnter = false;
            boss.BeAttack(BOSS_ATTACK_DAMAGE);
        }
    }

    /// <summary>
    /// Called by GameData.CalDistance at the end point: the role stops; on a normal level the
    /// victory panel opens.
    /// </summary>
    public void Win()
    {
        if (mWin)
        {
            return;
        }
        mWin = true;
        mRunning = false;
        GameData.Instance.IsPlaying = false;
        GameData.Instance.WinStop = true;
        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (null != gs && gs.pGameState == EGameState.GSGame)
        {
            TDVictoryPanel page = gs.CreateAndGetUIPage<TDVictoryPanel>();
            if (null != page)
            {
                page.Show();
            }
        }
    }

    /// <summary>
    /// Called by GameData.MinusHp at 0 HP: the role stops and the revive panel opens.
    /// </summary>
    public void Lose()
    {
        if (mDead)
        {
            return;
        }
        mDead = true;
        mRunning = false;
        mJumping = false;
        mFalling = false;
        mHasAttackTarget = false;
        GameData.Instance.IsLose = true;
        GameData.Instance.IsPlaying = false;
        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (null != gs)
        {
            TDReBornPanel page = gs.CreateAndGetUIPage<TDReBornPanel>();
            if (null != page)
            {
                page.Show();
            }
        }
    }

    /// <summary>
    /// The boss timer ran out: the run is lost.
    /// </summary>
    public void BossLotteryLose()
    {
        if (mDead)
        {
            return;
        }
        GameData.Instance.CurHp = 0;
        GameData.Instance.pDeadMode = EnumDataDef.TDDeadMode.normal;
        Lose();
    }

    /// <summary>
    /// Back to full HP at the nearest safe reborn point of the current state's track, falling onto
    /// the road (isRebroningGoToRoad until it lands) and invincible for a moment.
    /// </summary>
    public void Reborn()
    {
        GameData data = GameData.Instance;
        data.IsLose = false;
        data.IsPlaying = true;
        data.pDeadMode = EnumDataDef.TDDeadMode.normal;
        data.AddHp(data.MaxHp);

        Vector3 pos = GetRebornPoint();
        mDead = false;
        mWin = false;
        mRunning = true;
        SetPos(pos);
        isRebroningGoToRoad = true;
        InvincibleTime = Mathf.Max(InvincibleTime, REBORN_INVINCIBLE_TIME);
        AnimController.ChangeStateAnim(RoleAnimController.BORN);
    }

    private Vector3 GetRebornPoint()
    {
        Vector3 pos = Section.MAX_REBORN_POSITION;
        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (null != gs)
        {
            if (gs.pGameState == EGameState.GSLottery)
            {
                pos = CreateLotterySpaceManager.Instance.GetNearestSafeRebornPointPos(transform);
            }
            else if (gs.pGameState == EGameState.GSBattleSpace)
            {
                pos = CreateBattleSpaceManager.Instance.GetNearestSafeRebornPointPos(GetPos());
            }
            else if (gs.pGameMode == EGameMode.EndlessGame)
            {
                pos = CreateEndlessSectionManager.Instance.GetNearestSafeRebornPointPos(transform);
            }
            else
            {
                pos = CreateSectionManager.Instance.GetNearestSafeRebornPointPos(transform);
            }
        }
        // No reborn point: the middle lane where the role is.
        if (Mathf.Abs(pos.x) >= float.MaxValue * 0.5f || Mathf.Abs(pos.z) >= float.MaxValue * 0.5f)
        {
            Vector3 cur = transform.position;
            pos = new Vector3(pRoadChecker.pRoadPos.x, GetGroundHeight(cur), cur.z);
        }
        return pos;
    }

    #endregion
}
