
/// <summary>
/// Shield pickup: after base collection handling, calls Shield(false) on the running role.
/// </summary>
public class ShieldProp : FuncProp
{
    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        RoleService.Instance.GetRunningRole().Shield(false);
    }
}
