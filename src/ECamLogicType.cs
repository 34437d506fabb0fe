/// <summary>
/// Camera behaviours MainCameraObject can run: Static stays still, Normal follows the running role.
/// </summary>
public enum ECamLogicType
{
    Static,
    Normal,
}
