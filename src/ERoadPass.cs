/// <summary>
/// Which way the role can pass an obstacle or platform: not at all, over it (UpSide), under it (DownSide), either way, or on no side.
/// </summary>
public enum ERoadPass
{
    NoPass = 0,
    UpSide,
    DownSide,
    UpAndDownSide,
    NoSide,
}
