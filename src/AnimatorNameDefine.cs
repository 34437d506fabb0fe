/*
 * Precomputes animator hashes for the attack states once, when the class initializes, so callers
 * pass ints instead of hashing the strings on every call.
 */
using UnityEngine;
/// <summary>
/// 动画状态机动作，数值为参数HashID
/// </summary>
public class AnimatorNameDefine
{
    //角色动作
    public static readonly int Attack1 = Animator.StringToHash("atk01");//攻击1
    public static readonly int Attack2 = Animator.StringToHash("atk02");//攻击2
    public static readonly int Attack3 = Animator.StringToHash("atk03");//攻击3
    public static readonly int Attack4 = Animator.StringToHash("atk04");//攻击4

    /// <summary>
    /// Each Back hash comes from the same name plus a back suffix, so atk01 and atk01back are
    /// separate parameters with different hashes.
    /// </summary>
    public static readonly int Attack1Back = Animator.StringToHash("atk01back");//攻击1(后退)
    public static readonly int Attack2Back = Animator.StringToHash("atk02back");//攻击2
    public static readonly int Attack3Back = Animator.StringToHash("atk03back");//攻击3
    public static readonly int Attack4Back = Animator.StringToHash("atk04back");//攻击4


}
