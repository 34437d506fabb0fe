
/// <summary>
/// 游戏全局通用枚举常量存放文件
/// </summary>

//通用枚举

/// <summary>
/// 角色动画技能combilist的key
/// </summary>
public class EffectName {
    /// <summary>
    /// Keys into a role's animation combo list; they must match the configured keys exactly.
    /// </summary>
    public const string ATK1 = "atk1";
    public const string ATK2 = "atk2";
}
