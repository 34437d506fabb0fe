/// <summary>
/// The game's log. Global, so it takes precedence over UnityEngine.Logger; writes to the engine's
/// Debug log.
/// </summary>
public static class Logger
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void Error(object message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
