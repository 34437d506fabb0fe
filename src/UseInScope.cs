/// <summary>
/// Who a DLPropTotalInfo is meant for.
/// </summary>
public enum UseInScope
{
    UIScope = 0,
}
