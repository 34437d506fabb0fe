/// <summary>
/// What a button's dot marks: the item in use, one to get, one to make stronger.
/// </summary>
public enum UIButtonDotMode
{
    Using = 0,
    Get,
    Stronger,
}
