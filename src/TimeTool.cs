using System.Diagnostics;

/// <summary>
/// Measures the real time since it was made. AutoStop stops the measure; GameInterface calls it when
/// it is destroyed.
/// </summary>
public class TimeTool : SingletonNoMono<TimeTool>
{
    private Stopwatch mWatch = Stopwatch.StartNew();

    public void AutoStop()
    {
        if (mWatch.IsRunning)
        {
            mWatch.Stop();
        }
    }
}
