
public class ShieldProp : FuncProp
{
    /// <summary>
    /// Base pickup handling runs first, then the shield goes onto the runner.
    /// </summary>
    protected override void OnGetItem(float sqrtDis)
    {
        base.OnGetItem(sqrtDis);
        RoleService.Instance.GetRunningRole().Shield(false);
    }
}
