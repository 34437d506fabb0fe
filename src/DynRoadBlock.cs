/*
 * Road block that plays its own animation once the running role comes within mDetectDis along z.
 * The first time, it also plays a sound chosen by mId, and for one id it spawns an effect once
 * while the animation is playing. Collision handling is left to RoadBlock.
 */
using UnityEngine;

public class DynRoadBlock : RoadBlock
{
    /// <summary>
    /// Distance along z, in either direction, at which the animation is triggered.
    /// </summary>
    [SerializeField]
    public float mDetectDis = 50;

    private Animation mAnimation = null;

    private bool mPlayAnim = false;
    private bool mEffectPlayed = false;
    protected override void OnInit()
    {
        base.OnInit();

        if (null == mAnimation)
        {
            // Searched once and cached; later inits reuse the found component.
            mAnimation = transform.GetComponentInChildren<Animation>();
            if (null == mAnimation)
            {
                Logger.Error("Missing Animation at" + transform.name);
            }
        }
        if (null != mAnimation)
        {
            // Rewind followed by Stop leaves the clip on its first frame and not playing, so each
            // init starts from the pose the animation begins with.
            mAnimation.Rewind();
            mAnimation.Stop();
        }
        // Both flags reset so the animation, sound and effect can fire again after the next init.
        mPlayAnim = false;
        mEffectPlayed = false;
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        if (mIsActive)
        {
            // Triggers only while active and within mDetectDis on z; a missing Animation skips the
            // animation, sound and effect, but base collision still runs.
            if (Misc.Abs(deltaDis.z) < mDetectDis && null != mAnimation)
            {
                if (!mPlayAnim)
                {
                    mAnimation.Play();
                    // Ids not listed here play the animation with no sound.
                    switch (mId)
                    {
                        case 20205:
                            AudioManager.Instance.PlayAudio("luoshi", CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);
                            break;
                        case 20206:
                        case 20207:
                            AudioManager.Instance.PlayAudio("hua", CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);
                            break;
                    }
                    mPlayAnim = true;
                }
                // Checked on every call, so the effect starts on the first call where the
                // animation is still playing, and only once per init.
                if (!mEffectPlayed&& mId == 20211&& mAnimation.isPlaying)
                {
                    MonoSingleton<EffectManager>.Instance.PlayEffect(this.transform, "caidao_fx",false,true,true);
                    mEffectPlayed = true;
                }
            }
            // Runs on every call while active, whether or not the animation was triggered.
            base.OnGetItem(deltaDis);
        }
    }
}
