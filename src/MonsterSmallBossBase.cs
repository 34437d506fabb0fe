/*
 * A small boss companion that plays named animation clips through a small state machine. Each Play
 * method returns early if the monster is already in that state. Taunt and attack go back to stand
 * after 0.5 s, and hurt goes on to run after 0.3 s, through DelayTask. MonsterInjury, called from
 * MonsterBoss, adds invincibility to the running role and flashes the skin using a timer ticked in
 * Update. The move methods tween the object with DOTween and UITweenScale on unscaled time. After
 * a move to the middle, PlayOver puts the boss child "114" back in place and destroys this object.
 */
using UnityEngine;
using UGUI;
using System.Linq;
using DG.Tweening;

public class MonsterSmallBossBase : MonoBehaviour
{
	private class AnimationCfg
	{
		public const string Attack = "atk";
		public const string AtkBack = "atkback";
		public const string Run = "run";
		public const string Stand = "stand";
		public const string StartRun = "startrun";
		public const string StopRun = "stoprun";
		public const string Taunt = "sneer";
		public const string Hurt = "hurt";
	}
	
	public enum MonsterState
	{
		Stand,
		Run,
		Hurt,
		Taunt,
		Attack,
	}

	public MonsterState mCurrentState;
	protected Animation mAnimation;
    protected AnimationState mAnimationState;

    protected Timer mAttackTimer;
    protected Timer mInjuryTimer;

    private SkinnedMeshRenderer mCharacterRenderer;
	private Color mSkinColor = Color.white;
	private Timer mInjuryTime;
	private int mColorSwitch;

    void Awake()
	{
		if (null == mAnimation)
		{
			mAnimation = this.gameObject.GetComponent<Animation>();
		}

		// Needs a SkinnedMeshRenderer child. .material makes an instance, so tinting does not
		// affect other users of the material.
		mCharacterRenderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        mCharacterRenderer.material.SetColor("_Color", Color.white);
    }

	void Start()
	{
	}

	void Update()
	{
		if (null != mInjuryTime)
		{
			mInjuryTime.Update(Time.deltaTime);
		}
	}

    public void MoveToMiddlePosition(int index)
    {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so it still runs while the game
        // is paused or slowed.
        Tween tween = transform.DOMoveX(0, 0.5f);
        tween.SetUpdate(true);
        tween.SetEase(Ease.Linear);
        tween.OnComplete(delegate()
        {
            // The scale ping-pongs from the current scale to 3x, and after 0.5 s PlayOver hands
            // the display back to the boss.
            TweenScaleAction(transform.localScale, new Vector3(3, 3, 3));
            PlayOver();
        });
    }

    public void MoveToRightOrLeftPosition(int index, Transform bossDb)
    {
        UITweenScale us = this.gameObject.AddComponent<UITweenScale>();
        us.from = new Vector3(3, 3, 3);
        us.to = transform.localScale;
        us.duration = 0.5f;
        us.ignoreTimeScale = true;
        us.Play(true);
        
        // Moves the boss child to local (0, 0, 1000). PlayOver later sets it back to zero.
        bossDb.localPosition = new Vector3(0, 0, 1000);
        // Side slots are at x = index * 2.5, so index -1 goes to -2.5 and index 1 to 2.5.
        Tween tween = transform.DOMoveX(index * 2.5f, 0.5f);
        tween.SetUpdate(true);
        tween.SetEase(Ease.Linear);
    }

    private void TweenScaleAction(Vector3 fromScale, Vector3 toScale)
    {
        // Each call adds a new UITweenScale component rather than reusing one.
        UITweenScale us = this.gameObject.AddComponent<UITweenScale>();
        us.from = fromScale;
        us.to = toScale;
        us.style = UITweenerBase.Style.PingPong;
        us.duration = 0.5f;
        us.ignoreTimeScale = true;        
        us.Play(true);
        us.delay = 1;
    }

    private void PlayOver()
    {
        DelayTask.Wait(0.5f, () =>
        {
            // Uses the first object tagged "Item". This object is destroyed only if that object
            // has a MonsterBoss with a child named "114".
            MonsterBoss bossComponent = GameObject.FindGameObjectWithTag("Item").GetComponent<MonsterBoss>();
            if (bossComponent != null)
            {
                Transform bossDb = bossComponent.transform.FindChild("114");
                if (bossDb != null)
                {
                    bossDb.transform.localPosition = Vector3.zero;

                    GameObject.Destroy(gameObject);
                }
            }
        });
    }

    public void PlayAnimation(int index)
    {
        // 0 leaves the current animation alone. 1 taunts, 2 attacks, and any other value is
        // ignored.
        switch (index)
        {
            case 0:
                break;
            case 1:
                PlayTaunt();
                break;
            case 2:
                PlayAttack();
                break;
        }
    }

    protected void PlayTaunt()
    {
        if (mCurrentState == MonsterState.Taunt)
        {
            return;
        }
        mCurrentState = MonsterState.Taunt;

        // StopAll cuts every playing clip so the taunt starts at once.
        mAnimation.PlayQueued(AnimationCfg.Taunt, QueueMode.PlayNow, PlayMode.StopAll);

        DelayTask.Wait(0.5f, () =>
        {
            TuantFinish();
        });
    }

    protected void PlayAttack()
    {
        if (mCurrentState == MonsterState.Attack)
        {
            return;
        }
        mCurrentState = MonsterState.Attack;

        mAnimation.PlayQueued(AnimationCfg.Attack, QueueMode.PlayNow, PlayMode.StopAll);
        // CompleteOthers queues the attack-back clip to start after the attack clip finishes.
        mAnimation.PlayQueued(AnimationCfg.AtkBack, QueueMode.CompleteOthers);

        DelayTask.Wait(0.5f, () =>
        {
            AtkFinish();
        });

    }

    protected void AtkFinish()
    {
        if (mCurrentState == MonsterState.Attack)
        {
            PlayStand();
        }
    }

    protected void TuantFinish()
    {
        // Goes back to stand only if nothing changed the state during the 0.5 s wait.
        if (mCurrentState == MonsterState.Taunt)
        {
            PlayStand();
        }
    }

	protected void PlayRun()
	{
		if (mCurrentState == MonsterState.Run)
		{
			return;
		}
		mCurrentState = MonsterState.Run;
		
		mAnimation.PlayQueued(AnimationCfg.StartRun, QueueMode.PlayNow);
		mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.CompleteOthers);
	}

	protected void PlayHurt()
	{
		if (mCurrentState == MonsterState.Hurt)
		{
			return;
		}
		mCurrentState = MonsterState.Hurt;

		// The start-run clip plays first and hurt follows it. After 0.3 s the monster switches to
		// run, whatever state it is in then.
		mAnimation.PlayQueued(AnimationCfg.StartRun, QueueMode.PlayNow);
		mAnimation.PlayQueued(AnimationCfg.Hurt, QueueMode.CompleteOthers);

		DelayTask.Wait(0.3f, () =>
		{
			PlayRun();
		});
	}

	protected void PlayStand()
	{
		// Guards delayed callbacks that can arrive when no Animation component was found.
		if (null == mAnimation)
		{
			return;
		}

		if (mCurrentState == MonsterState.Stand)
		{
			return;
		}
		mCurrentState = MonsterState.Stand;

		QueueMode queueMode = QueueMode.PlayNow;
		if (mCurrentState == MonsterState.Run)
		{
			mAnimation.PlayQueued(AnimationCfg.StopRun, QueueMode.PlayNow); 
			queueMode = QueueMode.CompleteOthers;
		}
		mAnimation.PlayQueued(AnimationCfg.Stand, queueMode);             
    }

    public void MonsterInjury()
    {
        PlayHurt();
        // Unlike MonsterBoss, every call adds the scaled bonus to the role's invincibility, even
        // if some is left. For example, a setting of 500 adds 0.5 s per hit.
        float invincibleBonus = SingletonNoMono<TDGameGlobalData>.Instance.bossInvincibleTime * 0.001f;
        RoleService.Instance.GetRunningRole().InvincibleTime += invincibleBonus;
            
        if (mInjuryTime != null)
        {
            mInjuryTime.Reset();
        }
        else
        {
            // The flash lasts exactly one bonus period. Later hits restart the same timer instead
            // of creating another.
            mInjuryTime = Timer.CreateTimer(invincibleBonus, BeHitFlash);
            mInjuryTime.SetIntervalCallback(0.1f, FlashSkin);
        }
    
        if (null != mCharacterRenderer)
        {
			mColorSwitch = 0;
			mSkinColor = new Color(75.0f / 255.0f, 115.0f / 255.0f, 235.0f / 255.0f, 1.0f);
            mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }

	private void BeHitFlash(ParamTable table)
	{
		if (null != mCharacterRenderer)
		{
			mColorSwitch = 1;
			mSkinColor = Color.white;
			mCharacterRenderer.material.SetColor("_Color", mSkinColor);
		}
	}

    private void FlashSkin(ParamTable table)
    {
        if (null != mCharacterRenderer)
        {
			// mColorSwitch alternates 1, 0, 1 on each 0.1 s tick, while the same tint is written.
			// BeHitFlash restores white when the timer ends.
			mColorSwitch = ++mColorSwitch % 2;			
			mSkinColor = new Color(75.0f / 255.0f, 115.0f / 255.0f, 235.0f / 255.0f, 1.0f);
			mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }
}
