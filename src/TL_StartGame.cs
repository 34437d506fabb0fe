/// <summary>
/// Tutorial step ETutorialStep.StartGame. TutorialManager marks the tutorial finished at start-up, so this
/// step never runs and has no logic of its own.
/// </summary>
public class TL_StartGame : TutorialLogic
{
}
