/// <summary>
/// Guide data names: GuideStep numbers the guide steps (the guide ids of the guide tables).
/// </summary>
public class GuideDataHandler
{
    public enum GuideStep
    {
        UIGuide12 = 12,
    }
}
