/// <summary>
/// What an in-app purchase offer does when bought (PackagePaymentInfo.payAction). ShopTable.EIAPAction
/// names the same values.
/// </summary>
public enum EIAPAction
{
    None = 0,
    FullLevel,
}
