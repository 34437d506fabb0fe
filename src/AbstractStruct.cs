/// <summary>
/// Abstract struct - Abstract Class.
/// </summary>
public abstract class AbstractStruct
{
    /// <summary>
    /// Protected so that only subclasses can be built.
    /// </summary>
    protected AbstractStruct()
    {
    }
}
