using UnityEngine;

/// <summary>
/// One state of the role's animation state machine (RoleAnimController). BaseAnimator is set by the
/// controller before the state is entered.
/// </summary>
public class AnimationBase
{
    public Animator BaseAnimator;
    public string AnimationName = string.Empty;

    public AnimationBase()
    {
    }

    public virtual void Enter()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
