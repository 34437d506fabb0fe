/// <summary>
/// Shop names. ShopTable.EIAPAction.FullLevel is a value of the global EIAPAction enum (one type),
/// so it can be stored in an EIAPAction field.
/// </summary>
public class ShopTable
{
    public static class EIAPAction
    {
        public const global::EIAPAction FullLevel = global::EIAPAction.FullLevel;
    }
}
