using UnityEngine;

/// <summary>
/// Marks a spawned effect (from EffectManager.PlayEffect). A non-looping effect played with
/// autoRecycle goes back to the effect pool after LIFE_TIME seconds.
/// </summary>
public class EffectItem : MonoBehaviour
{
    private const float LIFE_TIME = 2f;

    private bool mLoop = false;
    private bool mAutoRecycle = false;
    private float mTime = 0f;

    public void Play(bool loop, bool autoRecycle)
    {
        mLoop = loop;
        mAutoRecycle = autoRecycle;
        mTime = 0f;
    }

    void Update()
    {
        if (mLoop || !mAutoRecycle)
        {
            return;
        }
        mTime += Time.deltaTime;
        if (mTime >= LIFE_TIME)
        {
            mAutoRecycle = false;
            SpawnManager.Instance.DespawnEffect(transform);
        }
    }
}
