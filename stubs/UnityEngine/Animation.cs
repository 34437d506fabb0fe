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
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    // Blank art asset.
    public class AnimationClip : Object
    {
        public float length;
        public float frameRate = 30f;
        public WrapMode wrapMode;
        public bool legacy;

        public AnimationClip()
        {
        }
    }

    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float weight;
        public float speed = 1f;
        public float time;
        public float normalizedTime;
        public float normalizedSpeed = 1f;
        public int layer;
        public WrapMode wrapMode;
        public AnimationClip clip;

        public float length { get { return 0f; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;

        Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        // The name of the last animation started (it has already ended).
        public string lastPlayed;

        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        AnimationState GetState(string name)
        {
            if (name == null)
                return null;
            AnimationState s;
            if (!mStates.TryGetValue(name, out s))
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

        public bool Play(PlayMode mode)
        {
            return Play();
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

        public AnimationState CrossFadeQueued(string animation)
        {
            return Started(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return Started(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            return Started(animation);
        }

        public void Blend(string animation)
        {
        }

        public void Blend(string animation, float targetWeight)
        {
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        public void Rewind()
        {
            foreach (AnimationState s in mStates.Values)
            {
                s.time = 0f;
                s.normalizedTime = 0f;
            }
        }

        public void Rewind(string name)
        {
            AnimationState s = GetState(name);
            if (s != null)
            {
                s.time = 0f;
                s.normalizedTime = 0f;
            }
        }

        public void Sample()
        {
        }

        public AnimationClip GetClip(string name)
        {
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
        }

        public int GetClipCount()
        {
            return 0;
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
        public int tagHash;
        public float normalizedTime;
        public float length;
        public float speed;
        public float speedMultiplier;
        public bool loop;

        public int nameHash { get { return fullPathHash; } }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }

        public bool IsTag(string tag)
        {
            return Animator.StringToHash(tag) == tagHash;
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
        public float weight;
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorCullingMode cullingMode;

        Dictionary<int, float> mFloats = new Dictionary<int, float>();
        Dictionary<int, int> mInts = new Dictionary<int, int>();
        Dictionary<int, bool> mBools = new Dictionary<int, bool>();
        HashSet<int> mTriggers = new HashSet<int>();
        Dictionary<int, AnimatorStateInfo> mStates = new Dictionary<int, AnimatorStateInfo>();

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

        public bool isInitialized { get { return true; } }
        public int layerCount { get { return 1; } }

        public void SetTrigger(string name) { mTriggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { mTriggers.Add(id); }
        public void ResetTrigger(string name) { mTriggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { mTriggers.Remove(id); }

        // A trigger that is set and not yet reset (the stand-in has no state machine to consume it).
        public bool IsTriggerSet(string name) { return mTriggers.Contains(StringToHash(name)); }

        public void SetBool(string name, bool value) { mBools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { mBools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public bool GetBool(int id)
        {
            bool b;
            return mBools.TryGetValue(id, out b) && b;
        }

        public void SetFloat(string name, float value) { mFloats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { mFloats[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

        public float GetFloat(int id)
        {
            float f;
            return mFloats.TryGetValue(id, out f) ? f : 0f;
        }

        public void SetInteger(string name, int value) { mInts[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { mInts[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

        public int GetInteger(int id)
        {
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
            info.speed = 1f;
            info.speedMultiplier = 1f;
            mStates[layer < 0 ? 0 : layer] = info;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            if (mStates.TryGetValue(layerIndex, out info))
                return info;
            info = new AnimatorStateInfo();
            info.normalizedTime = 1f;
            return info;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public void Rebind()
        {
            mStates.Clear();
            mTriggers.Clear();
        }

        public void Update(float deltaTime)
        {
        }

        public void Stop()
        {
        }

        public void StopPlayback()
        {
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    public class ParticleSystem : Component
    {
        bool mPlaying;
        bool mPaused;
        float mTime;

        // Main module settings (shared by every MainModule view of this system).
        public float duration = 5f;
        internal bool mLoop = true;
        internal float mSimulationSpeed = 1f;
        internal bool mPlayOnAwake = true;
        internal Color mStartColor = Color.white;
        internal float mStartLifetime = 5f;
        internal float mStartSpeed = 5f;
        internal float mStartSize = 1f;

        public struct MainModule
        {
            readonly ParticleSystem mSystem;

            internal MainModule(ParticleSystem system)
            {
                mSystem = system;
            }

            public float duration { get { return mSystem.duration; } set { mSystem.duration = value; } }
            public bool loop { get { return mSystem.mLoop; } set { mSystem.mLoop = value; } }
            public float simulationSpeed { get { return mSystem.mSimulationSpeed; } set { mSystem.mSimulationSpeed = value; } }
            public bool playOnAwake { get { return mSystem.mPlayOnAwake; } set { mSystem.mPlayOnAwake = value; } }
            public Color startColor { get { return mSystem.mStartColor; } set { mSystem.mStartColor = value; } }
            public float startLifetime { get { return mSystem.mStartLifetime; } set { mSystem.mStartLifetime = value; } }
            public float startSpeed { get { return mSystem.mStartSpeed; } set { mSystem.mStartSpeed = value; } }
            public float startSize { get { return mSystem.mStartSize; } set { mSystem.mStartSize = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }

        public bool loop { get { return mLoop; } set { mLoop = value; } }
        public bool playOnAwake { get { return mPlayOnAwake; } set { mPlayOnAwake = value; } }
        public float playbackSpeed { get { return mSimulationSpeed; } set { mSimulationSpeed = value; } }
        public Color startColor { get { return mStartColor; } set { mStartColor = value; } }

        public bool isPlaying { get { return mPlaying && !mPaused; } }
        public bool isPaused { get { return mPaused; } }
        public bool isStopped { get { return !mPlaying; } }
        public bool isEmitting { get { return isPlaying; } }
        public float time { get { return mTime; } set { mTime = value; } }
        public int particleCount { get { return 0; } }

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

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            Stop(withChildren);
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

        public void Clear()
        {
        }

        public void Clear(bool withChildren)
        {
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

        public void Emit(int count)
        {
        }

        public bool IsAlive()
        {
            return mPlaying;
        }

        public bool IsAlive(bool withChildren)
        {
            return mPlaying;
        }

        void ForChildren(System.Action<ParticleSystem> action)
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem p in all)
            {
                if (p != null && p != this)
                    action(p);
            }
        }
    }
}
