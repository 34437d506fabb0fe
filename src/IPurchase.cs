/// <summary>
/// A panel that waits for a purchase: PurchaseManager calls back with the result.
/// </summary>
public interface IPurchase
{
    void onPurchaseSuccessed(int type);

    void onPurchaseFailed();
}
