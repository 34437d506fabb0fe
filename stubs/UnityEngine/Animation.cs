// Stand-in for Unity's animation and effects components (Animator, Animation, AnimationState, AnimationClip,
// ParticleSystem): state holders. Clips do not exist, so a state or animation that is started ends at once.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    // Blank art asset.
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;

        public AnimationClip()
        {
        }
    }

    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float speed = 1f;
        public float time;
        public float normalizedTime;
        public WrapMode wrapMode;

        public float length { get { return 0f; } }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;

        Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
        int mOwnerId;

        // Stand-in only: the name of the last animation started (it has already ended).
        public string lastPlayed;

        // A clone (Instantiate) shares the states at first; it takes its own copies on first use.
        Dictionary<string, AnimationState> States()
        {
            if (mOwnerId != GetInstanceID())
            {
                Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
                foreach (KeyValuePair<string, AnimationState> kv in mStates)
                    copy.Add(kv.Key, kv.Value.Copy());
                mStates = copy;
                mOwnerId = GetInstanceID();
            }
            return mStates;
        }

        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        AnimationState GetState(string name)
        {
            if (name == null)
                return null;
            AnimationState s;
            if (!States().TryGetValue(name, out s))
            {
                s = new AnimationState();
                s.name = name;
                mStates.Add(name, s);
            }
            return s;
        }

        public bool isPlaying { get { return false; } }

        public bool IsPlaying(string name)
        {
            return false;
        }

        public bool Play()
        {
            return Play(clip != null ? clip.name : null);
        }

        public bool Play(string animation)
        {
            Started(animation);
            return animation != null;
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play(animation);
        }

        public AnimationState PlayQueued(string animation)
        {
            return Started(animation);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return Started(animation);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            return Started(animation);
        }

        public void CrossFade(string animation)
        {
            Started(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Started(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Started(animation);
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        public void Rewind()
        {
            foreach (AnimationState s in States().Values)
            {
                s.time = 0f;
                s.normalizedTime = 0f;
            }
        }

        // The state is started and, having no clip, ends at once.
        AnimationState Started(string animation)
        {
            lastPlayed = animation;
            AnimationState s = GetState(animation);
            if (s != null)
            {
                s.enabled = false;
                s.time = 0f;
                s.normalizedTime = 1f;
            }
            return s;
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public int shortNameHash;
        public float normalizedTime;
        public float length;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        Dictionary<int, float> mFloats = new Dictionary<int, float>();
        Dictionary<int, int> mInts = new Dictionary<int, int>();
        Dictionary<int, bool> mBools = new Dictionary<int, bool>();
        HashSet<int> mTriggers = new HashSet<int>();
        Dictionary<int, AnimatorStateInfo> mStates = new Dictionary<int, AnimatorStateInfo>();
        int mOwnerId;

        // A clone (Instantiate) shares the tables at first; it takes its own copies on first use.
        void Own()
        {
            if (mOwnerId == GetInstanceID())
                return;
            mFloats = new Dictionary<int, float>(mFloats);
            mInts = new Dictionary<int, int>(mInts);
            mBools = new Dictionary<int, bool>(mBools);
            mTriggers = new HashSet<int>(mTriggers);
            mStates = new Dictionary<int, AnimatorStateInfo>(mStates);
            mOwnerId = GetInstanceID();
        }

        public static int StringToHash(string name)
        {
            // FNV-1a: a stable hash (string.GetHashCode differs between runs).
            if (name == null)
                return 0;
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name)
                {
                    h ^= c;
                    h *= 16777619;
                }
                return (int)h;
            }
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void SetTrigger(int id)
        {
            Own();
            mTriggers.Add(id);
        }

        public void ResetTrigger(int id)
        {
            Own();
            mTriggers.Remove(id);
        }

        // Stand-in only: a trigger set and not yet reset (there is no state machine to consume it).
        public bool IsTriggerSet(string name)
        {
            Own();
            return mTriggers.Contains(StringToHash(name));
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public void SetBool(int id, bool value)
        {
            Own();
            mBools[id] = value;
        }

        public bool GetBool(int id)
        {
            Own();
            bool b;
            return mBools.TryGetValue(id, out b) && b;
        }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

        public void SetFloat(int id, float value)
        {
            Own();
            mFloats[id] = value;
        }

        public float GetFloat(int id)
        {
            Own();
            float f;
            return mFloats.TryGetValue(id, out f) ? f : 0f;
        }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

        public void SetInteger(int id, int value)
        {
            Own();
            mInts[id] = value;
        }

        public int GetInteger(int id)
        {
            Own();
            int i;
            return mInts.TryGetValue(id, out i) ? i : 0;
        }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

        // The state starts and, having no clip, has ended at once (normalizedTime 1).
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.fullPathHash = stateNameHash;
            info.shortNameHash = stateNameHash;
            info.normalizedTime = 1f;
            Own();
            mStates[layer < 0 ? 0 : layer] = info;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Own();
            AnimatorStateInfo info;
            if (mStates.TryGetValue(layerIndex, out info))
                return info;
            info = new AnimatorStateInfo();
            info.normalizedTime = 1f;
            return info;
        }

        public void Stop()
        {
        }
    }

    public class ParticleSystem : Component
    {
        bool mPlaying;
        bool mPaused;
        float mTime;

        public float duration = 5f;
        public bool loop = true;

        public struct MainModule
        {
            readonly ParticleSystem mSystem;

            internal MainModule(ParticleSystem system)
            {
                mSystem = system;
            }

            public float duration { get { return mSystem.duration; } set { mSystem.duration = value; } }
            public bool loop { get { return mSystem.loop; } set { mSystem.loop = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return mPlaying && !mPaused; } }
        public bool isPaused { get { return mPaused; } }
        public bool isStopped { get { return !mPlaying; } }
        public float time { get { return mTime; } set { mTime = value; } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            mPlaying = true;
            mPaused = false;
            if (withChildren)
                ForChildren(p => p.Play(false));
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            mPlaying = false;
            mPaused = false;
            mTime = 0f;
            if (withChildren)
                ForChildren(p => p.Stop(false));
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            if (mPlaying)
                mPaused = true;
            if (withChildren)
                ForChildren(p => p.Pause(false));
        }

        public void Simulate(float t)
        {
            Simulate(t, true, true);
        }

        public void Simulate(float t, bool withChildren)
        {
            Simulate(t, withChildren, true);
        }

        // Advances the system's time and leaves it paused, as in Unity.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            mTime = restart ? t : mTime + t;
            mPlaying = true;
            mPaused = true;
            if (withChildren)
                ForChildren(p => p.Simulate(t, false, restart));
        }

        void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != null && p != this)
                    action(p);
            }
        }
    }
}
