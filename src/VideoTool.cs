using System;
using System.Collections;

/// <summary>
/// Plays a full-screen video. No video clips are shipped, so each one ends at once and the callback
/// runs on the next frame.
/// </summary>
public class VideoTool : MonoSingleton<VideoTool>
{
    public void PlayVideo(string name, Action onFinish)
    {
        Logger.Log("PlayVideo " + name);
        StartCoroutine(WaitVideoEnd(onFinish));
    }

    private IEnumerator WaitVideoEnd(Action onFinish)
    {
        yield return null;
        if (onFinish != null)
        {
            onFinish();
        }
    }
}
