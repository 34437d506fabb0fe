/// <summary>
/// The camera stays where the scene put it (menus).
/// </summary>
public class CameraLogicStatic : CameraLogic
{
}
