/*
 * Runs a boss obstacle through a set of BossLogic state objects. OnInit needs mBossData from
 * SetBossData. It rebuilds the enter, dead and be-attack logics, registers the boss with the
 * running role, starts the enter logic, places the boss 20 units ahead in z, and reads max HP from
 * the current pass config. BeAttack clamps HP and either goes into death (dead logic, effect,
 * hiding the fight button, a fade timer) or plays the be-attack logic and a skin flash. Each frame
 * the boss is kept at an offset from the role or the camera, raised above the ground found by a
 * downward raycast. mInjuryTime is shared by the hit-flash and death-fade timers and is only
 * advanced in OnUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using UGUI;
using System;
using DG.Tweening;

public class MonsterBoss : ObstacleBase 
{
	public enum BossType
	{
		None,
		JuShen,			// 巨神
		BlackMen,		// 黑暗使者
		MoreFaceGod,	// 多脸神
		GanodermaMen,	// 灵芝精
	}

	public BossType mCurBossType;

	/// <summary>
	/// Offset from the role or camera used to place the boss each frame. Its y is also added above
	/// the ground hit.
	/// </summary>
	public Vector3 pMovePos { get { return mMovePos; } set { mMovePos = value; } }
	public Vector3 pRoleMovePos { get { return mRoleMovePos; } set { mRoleMovePos = value; } }

	protected BossLogic mCurrentLogic;
    protected BossData mBossData;
	protected int mMaxHP;
	protected int mCurrentHP;
 
	protected List<BossLogic> mLogicList = new List<BossLogic>();
    protected Vector3 mMovePos = Vector3.zero;
    protected Vector3 mRoleMovePos = Vector3.zero;

	private Role role;
    private SkinnedMeshRenderer[] mCharacterRenderer;
	private Color mSkinColor = Color.white;
	private Timer mInjuryTime;
	private int mColorSwitch;

    public void SetBossData(BossData data)
    {
        mBossData = data;
    }

	protected override void OnInit()
	{
		base.OnInit();

		// A re-init destroys the logics from the previous run, so the list never holds two enter,
		// dead or be-attack logics.
		if (mLogicList.Count > 0)
		{
			for (int i = 0; i < mLogicList.Count; ++i)
			{
				mLogicList[i].Destroy();
			}
			mLogicList.Clear();
		}
		
		BL_Enter enter = new BL_Enter();
		enter.SetLogicId(mBossData.enterLogic);
		enter.AttachMonster(this);
		enter.Init();
		mLogicList.Add(enter);

		BL_Dead dead = new BL_Dead();
		dead.SetLogicId(mBossData.deadLogic);
		dead.AttachMonster(this);
		dead.Init();
		mLogicList.Add(dead);

		BL_BeAttack beAtk = new BL_BeAttack();
		beAtk.SetLogicId(mBossData.beAttackLogic);
		beAtk.AttachMonster(this);
		beAtk.Init();
		mLogicList.Add(beAtk);

        role = RoleService.Instance.GetRunningRole();
		ActivityLogic(EBossLogicType.Enter);
        // Sets the role's link to this boss. BeAttack clears it again at zero HP.
        role.mMonsterBoss = this;

		mMovePos = new Vector3(0, 0, 20);
		this.transform.position = role.GetPos() + mMovePos;

        mCharacterRenderer = this.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		// .material creates a per-renderer material instance, so the tint below affects only this
		// boss.
		mMaxHP = mCurrentHP = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP;

		for (int i = 0; i < mCharacterRenderer.Length; ++i)
		{
			mCharacterRenderer[i].material.SetColor("_Color", Color.white);
		}
	}

	public override void BeAttack(int hpDecrease)
	{
		// HP stays within 0..mMaxHP. For example, with max 100 and current 30, a hit of 50 gives 0
		// and takes the death branch. A negative decrease of -20 from 90 is capped at 100.
		int newHp = Mathf.Clamp(mCurrentHP - hpDecrease, 0, mMaxHP);
		// When HP does not change (for example, later hits at 0), no logic or flash runs; only the
		// HP notice below is sent.
		if (mCurrentHP != newHp)
		{
			mCurrentHP = newHp;
			if (0 >= mCurrentHP)
			{
				ActivityLogic(EBossLogicType.Dead);                
				MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "boss_dead_fx", false, true, true);
                role.mMonsterBoss = null;

                TDGamePanel panel = UIManager.Instance.GetUIPage<TDGamePanel>();
                panel.m_BtnFight.Hide();

                MonsterDead();
			}
			else
			{
				ActivityBeAttackLogic(EBossLogicType.BeAttack);
				MonsterInjury();
				// Only when mId is 1004, every MonsterSmallBossBase in the scene also plays its
				// hurt reaction.
				if (mId.Equals(1004))
				{
					MonsterSmallBossBase[] smallBosses = UnityEngine.Object.FindObjectsOfType<MonsterSmallBossBase>();
					for (int i = 0; i < smallBosses.Length; ++i)
					{
						smallBosses[i].MonsterInjury();
					}
				}
			}
		}
        mCurrentHP = newHp;
        // PropManager receives the current HP after every call, including calls that did not
        // change it.
        DLPropTotalInfo  propInfo = new DLPropTotalInfo (UseInScope.UIScope, DLGameInfo.BossHd, mCurrentHP,0, 0, 0);
        MonoSingleton<PropManager>.Instance.PropDetailItem(propInfo);
    }

	private float mDeadAlpha;
	private void MonsterInjury()
	{
		// A hit during an active flash restarts the timer and does not stack more invincibility.
		if (mInjuryTime != null)
		{
			mInjuryTime.Reset();
		}
		else
		{
            // The bonus is scaled by 0.001, so a setting of 500 adds 0.5 s. It is added only when
            // the role has no invincibility left. The flash then lasts for the role's full
            // invincible time.
            if (RoleService.Instance.GetRunningRole().InvincibleTime <= 0.0f)
            {
                float invincibleBonus = SingletonNoMono<TDGameGlobalData>.Instance.bossInvincibleTime * 0.001f;
                RoleService.Instance.GetRunningRole().InvincibleTime += invincibleBonus;
            }
            
			mInjuryTime = Timer.CreateTimer(RoleService.Instance.GetRunningRole().InvincibleTime, BeHitFlash);
			mInjuryTime.SetIntervalCallback(0.1f, FlashSkin);
		}

		if (null != mCharacterRenderer)
		{
			mColorSwitch = 0;
			mSkinColor = new Color(75.0f / 255.0f, 115.0f / 255.0f, 235.0f / 255.0f, 1.0f);
			// Only the first skinned renderer is tinted on a hit, while the death fade goes
			// through all of them.
			mCharacterRenderer[0].material.SetColor("_Color", mSkinColor);
		}
	}

	private void BeHitFlash(ParamTable table)
	{
		if (null != mCharacterRenderer)
		{
			// Runs when the injury timer ends and puts the first renderer back to white.
			mColorSwitch = 1;
			mSkinColor = Color.white;
			mCharacterRenderer[0].material.SetColor("_Color", mSkinColor);
		}
	}

	private void FlashSkin(ParamTable table)
	{
		if (null != mCharacterRenderer)
		{
			// mColorSwitch alternates 1, 0, 1 on each 0.1 s tick. The tint written on each tick is
			// the same fixed color.
			mColorSwitch = ++mColorSwitch % 2;
			mSkinColor = new Color(75.0f / 255.0f, 115.0f / 255.0f, 235.0f / 255.0f, 1.0f);
			mCharacterRenderer[0].material.SetColor("_Color", mSkinColor);
		}
	}

	private void MonsterDead()
	{
		// Replaces any running injury timer with a 2 s death timer, so hit flashes stop once the
		// boss is dead.
		mInjuryTime = Timer.CreateTimer(2, DeadFlash);
		mInjuryTime.SetIntervalCallback(0.1f, DeadFlashSkin);
        mDeadAlpha = 1.0f;
    }

	private void DeadFlash(ParamTable table)
	{
		if (null != mCharacterRenderer)
		{
			// When the death timer ends, all renderers are set back to opaque white through
			// material.color.
			mSkinColor = Color.white;
			for (int i = 0; i < mCharacterRenderer.Length; i++)
			{
				mCharacterRenderer[i].material.color = mSkinColor;
			}
		}
	}

	private void DeadFlashSkin(ParamTable table)
	{
		if (null != mCharacterRenderer)
		{
			for (int i = 0; i < mCharacterRenderer.Length; i++)
			{
                // mDeadAlpha is shared, so it decays once per renderer on each tick. With one
                // renderer it goes 1, 0.95, 0.9025. With two, the first tick already ends at
                // 0.9025.
                mDeadAlpha = Mathf.Lerp(mDeadAlpha, 0, 0.05f);
                mSkinColor = new Color(1, 1, 1, mDeadAlpha);
				mCharacterRenderer[i].material.color = mSkinColor;
			}
		}
	}

	/// <summary>
	/// Activates the be-attack logic without making it mCurrentLogic, so mCurrentLogic and mLogic
	/// keep the logic that was just deactivated.
	/// </summary>
	public void ActivityBeAttackLogic(EBossLogicType logic)
	{
		if (mCurrentLogic != null)
		{
			mCurrentLogic.Deactive();
		}

		BossLogic findLogic = GetLogic(logic);
		if (findLogic != null)
		{
			findLogic.Active();
		}
	}            

	/// <summary>
	/// Looks up by type only and returns the first match in list order. A type with no entry
	/// deactivates the current logic and leaves nothing new active.
	/// </summary>
	public void ActivityLogic(EBossLogicType logic)
	{
		if (mCurrentLogic != null)
		{
			mCurrentLogic.Deactive();
		}

		BossLogic findLogic = GetLogic(logic);
		if (findLogic != null)
		{
			findLogic.Active();
			mCurrentLogic = findLogic;
			mLogic = mCurrentLogic;
		}
	}

	/// <summary>
	/// Logics are cached by both type and id. The first request for a Stand, Taunt or Attack id
	/// creates the logic and keeps it for reuse. The class used for Attack depends on mCurBossType.
	/// </summary>
	public void ActivityLogic(EBossLogicType logic, int logicId)
	{
		if (mCurrentLogic != null)
		{
			mCurrentLogic.Deactive();
		}

		BossLogic findLogic = GetLogic(logic, logicId);
		if (findLogic == null)
		{
			switch (logic)
			{
				case EBossLogicType.Stand: 
				{
					findLogic = new BL_Stand();
					findLogic.AttachMonster(this);
					findLogic.SetLogicId(logicId);
					findLogic.Init();
				}
				break;

				case EBossLogicType.Taunt:
				{
					findLogic = new BL_Taunt();
					findLogic.AttachMonster(this);
					findLogic.SetLogicId(logicId);
					findLogic.Init();
				}
				break;

				case EBossLogicType.Attack:
				{
					switch (mCurBossType)
					{
						case BossType.JuShen:
						{
							findLogic = new BL_JuShenAttack();
							findLogic.AttachMonster(this);
							findLogic.SetLogicId(logicId);
							findLogic.Init();
						}
						break;

						case BossType.BlackMen:
						{
							findLogic = new BL_HeiYeShiZheAttack();
							findLogic.AttachMonster(this);
							findLogic.SetLogicId(logicId);
							findLogic.Init();
						}
						break;

						case BossType.GanodermaMen:
						{
							findLogic = new BL_Attack();
							findLogic.AttachMonster(this);
							findLogic.SetLogicId(logicId);
							findLogic.Init();
						}
						break;

						case BossType.MoreFaceGod:
						{
							findLogic = new BL_MoreFaceAttack();
							findLogic.AttachMonster(this);
							findLogic.SetLogicId(logicId);
							findLogic.Init();
						}
						break;
					}
				}
				break;

				default:
				{
					Logger.Error("Logic Type Error!!!!!!!!!!!!!!!!!! type=" + logic);
					return;
				}
			}

			mLogicList.Add(findLogic);
		}

		if (findLogic != null)
		{
			findLogic.Active();
			mCurrentLogic = findLogic;
			mLogic = mCurrentLogic;
		}
	}
	
	public bool NoAttack { get; set; }

	/// <summary>
	/// Linear search; the first entry of that type wins, including ones added later by
	/// ActivityLogic.
	/// </summary>
	protected BossLogic GetLogic(EBossLogicType logic)
	{
		for (int i = 0; i < mLogicList.Count; ++i)
		{
			if (mLogicList[i].pLogicType == logic)
				return mLogicList[i];
		}
		return null;
	}

	protected BossLogic GetLogic(EBossLogicType logic, int logicId)
	{
		for (int i = 0; i < mLogicList.Count; ++i)
		{
			if (mLogicList[i].pLogicType == logic && mLogicList[i].pLogicId == logicId)
				return mLogicList[i];
		}
		return null;
	}

    protected override void OnItemUpdate(float deltaTime)
    {
        base.OnItemUpdate(deltaTime);

        // Once the game is lost, the boss stays where it is.
        if (GameData.Instance.IsLose)
        {
            return;
        }
        
		Role role = RoleService.Instance.GetRunningRole();
		Vector3 pos = role.GetPos() + mMovePos;
		RaycastHit hit;
		// The downward raycast only hits layer 13. With a hit at y 2, mMovePos.y 0 and height 1.5,
		// the boss sits at y 3.5. With no hit, y is just mMovePos.y.
		if (Physics.Raycast(pos, Vector3.down, out hit, float.MaxValue, (1 << 13)))
        {
			pos.y = hit.point.y + mMovePos.y + mBossData.height;
		}
		else
		{
			pos.y = mMovePos.y; 
		}
		this.transform.position = pos;
	}

    protected override void OnUpdate(float deltaTime)
    {
		base.OnUpdate(deltaTime);

		// role is set in OnInit, so nothing is placed before init.
		if (role == null) return;

		if (CameraManager.Instance.pMainCamera.pCamera == null) return;

		// This placement follows the camera, not the role, and it is skipped while
		// role.mRoleAttack is true.
		Vector3 pos = CameraManager.Instance.pMainCamera.pCamera.transform.position + mMovePos;
		RaycastHit hit;
        if (Physics.Raycast(pos, Vector3.down, out hit, float.MaxValue, (1 << 13)))
        {
            pos.y = hit.point.y + mMovePos.y + mBossData.height;
        }
        else
        {
            pos.y = mMovePos.y;
        }

        if (!role.mRoleAttack)
        {
            this.transform.position = pos;
        }

        if (null != mInjuryTime)
		{
			// Both the hit-flash timer and the death-fade timer are advanced only here, so they
			// stop whenever this update does not run.
			mInjuryTime.Update(deltaTime);
		}
	}
}
