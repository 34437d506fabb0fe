/// <summary>
/// A role logic.
/// </summary>
public enum ERoleLogicType
{
    Attack = 0,
}
