using UnityEngine;
using UnityEngine.UI;

public class UIFps : MonoBehaviour {

    /// <summary>
    /// Readout refreshes twice a second.
    /// </summary>
    float updateInterval = 0.5F;
    float accum = 0; // FPS accumulated over the interval
    float frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    public Text text;

    // Use this for initialization
    void Start()
    {

        // Without a target Text the component switches itself off and Update never runs.
        if (!text)
        {
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's instant rate scaled by time scale, so a paused game reads 0.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // Prints the mean of the per-frame rates over the interval with two decimals.
            text.text =string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
