// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): state holders; nothing is heard.
// Clips do not exist: a looping source plays until Stop; a non-looping one ends on the next frame.

namespace UnityEngine
{
    // Blank art asset.
    public class AudioClip : Object
    {
        public float length;
        public int samples;
        public int channels = 1;
        public int frequency = 44100;

        public AudioClip()
        {
        }
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public int priority = 128;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        public bool ignoreListenerPause;
        public bool ignoreListenerVolume;
        public float time;

        bool mPlaying;
        bool mPaused;
        int mPlayFrame;

        // The last clip given to PlayOneShot (a test may read it).
        public AudioClip lastOneShot { get; private set; }

        public bool isPlaying
        {
            get
            {
                if (!mPlaying || mPaused)
                    return false;
                if (!loop && Time.frameCount > mPlayFrame)
                    mPlaying = false;
                return mPlaying;
            }
        }

        public void Play()
        {
            mPlaying = true;
            mPaused = false;
            mPlayFrame = Time.frameCount;
            time = 0f;
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
            time = 0f;
        }

        public void Pause()
        {
            if (mPlaying)
                mPaused = true;
        }

        public void UnPause()
        {
            if (mPaused)
            {
                mPaused = false;
                mPlayFrame = Time.frameCount;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
