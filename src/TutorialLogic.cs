/// <summary>
/// Logic of one tutorial step, run by TutorialManager (Init, Update each frame, Destroy).
/// </summary>
public abstract class TutorialLogic : ObjectBase
{
}
