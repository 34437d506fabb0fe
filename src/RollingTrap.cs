/// <summary>
/// Adds nothing to OrganTrapBase except an empty public constructor.
/// </summary>
public class RollingTrap: OrganTrapBase
{
    public RollingTrap()
    {
    }
}
