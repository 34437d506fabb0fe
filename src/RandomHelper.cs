/// <summary>
/// The game's random numbers, drawn from the engine's generator.
/// </summary>
public static class RandomHelper
{
    /// <summary>
    /// Called once at start-up. The engine seeds its generator when the program starts, so this
    /// keeps that seed (the headless engine's fixed seed makes runs repeatable).
    /// </summary>
    public static void InitRandom()
    {
    }

    /// <summary>
    /// A value in [0, n); 0 when n is 0 or less.
    /// </summary>
    public static int GetRandom(int n)
    {
        if (n <= 0)
        {
            return 0;
        }
        return UnityEngine.Random.Range(0, n);
    }
}
