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

    // Blank art asset.
    public class AnimationClip : Object
    {
        public AnimationClip()
        {
        }
    }

    // Holds nothing: the game only tests a started state against null.
    public class AnimationState
    {
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        AnimationState GetState(string name)
        {
            if (name == null)
                return null;
            AnimationState s;
            if (!mStates.TryGetValue(name, out s))
            {
                s = new AnimationState();
                mStates.Add(name, s);
            }
            return s;
        }

        public bool isPlaying { get { return false; } }

        public bool Play()
        {
            return Play(clip != null ? clip.name : null);
        }

        /// <summary>
        /// Any non-null name gives true. Unity's Play returns false when the component has no
        /// animation of that name.
        /// </summary>
        public bool Play(string animation)
        {
            Started(animation);
            return animation != null;
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return Started(animation);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            return Started(animation);
        }

        public void Stop()
        {
        }

        public void Rewind()
        {
        }

        // The state is started and, having no clip, ends at once.
        AnimationState Started(string animation)
        {
            return GetState(animation);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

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

        /// <summary>
        /// This body is empty. Unity instead sets the trigger parameter, which stays set until a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(int id)
        {
        }

        public void ResetTrigger(int id)
        {
        }

        public void Stop()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;

        public void Play()
        {
            Play(true);
        }

        /// <summary>
        /// Only the child systems are visited, and each of them does nothing. Unity's Play also
        /// starts this system itself, so particles appear.
        /// </summary>
        public void Play(bool withChildren)
        {
            if (withChildren)
                ForChildren(p => p.Play(false));
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            if (withChildren)
                ForChildren(p => p.Stop(false));
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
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
