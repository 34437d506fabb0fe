/// <summary>
/// The kinds of game data that BindingWatcher reports changes of.
/// </summary>
public class BindingDataBase
{
    public enum ClassType
    {
        PlayeData = 0,
        RoleDataHandle,
        PetDataHandle,
        GuideCheck,
    }
}
