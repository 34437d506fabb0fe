/// <summary>
/// Fixed entries of the pass progress map (PassDataHandle.PassInfo): the role-strengthen teaching entry.
/// </summary>
public enum PassInfo
{
    RStrengthen_Teach = 0,
}
