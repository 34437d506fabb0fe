// Stand-in for Unity's audio (AudioSource, AudioClip): state holders; nothing is heard.
// Clips do not exist: a looping source plays until Stop; a non-looping one ends on the next frame.

namespace UnityEngine
{
    // Blank art asset.
    public class AudioClip : Object
    {
        public AudioClip()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        bool mPlaying;
        bool mPaused;
        int mPlayFrame;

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
        }

        // The delay is not kept: the source plays at once.
        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }
    }
}
