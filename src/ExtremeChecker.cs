/// <summary>
/// First quality level of a new save. It starts at the best level (0); QualityHelper raises it
/// when the first level runs at a low frame rate.
/// </summary>
public static class ExtremeChecker
{
    public static int AutoChooseQualityLevel()
    {
        return 0;
    }
}
