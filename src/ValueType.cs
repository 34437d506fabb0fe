/// <summary>
/// Whether the build shows ads (SystemCaller.BTOffice): isAd = 1, NoAd = 0. Global, so it takes precedence over System.ValueType.
/// </summary>
public enum ValueType
{
    NoAd = 0,
    isAd = 1,
}
