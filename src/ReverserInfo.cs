/// <summary>
/// Sort settings for Reverser.
/// </summary>
public class ReverserInfo
{
    public enum Direction
    {
        ASC = 0,
        DESC,
    }
}
