/// <summary>
/// Fixed UI texts.
/// </summary>
public static class UILanguage
{
    /// <summary>
    /// Shown when an exchange code is not accepted.
    /// </summary>
    public static readonly string ExchangeError = "兑换码错误，请重新输入";

    /// <summary>
    /// Shown when the chosen role is still locked.
    /// </summary>
    public static readonly string RoleUnlock = "该角色尚未解锁";
}
