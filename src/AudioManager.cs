/*
 * Plays named clips through one singleton that owns a persistent root object, with a single
 * background source and a growing pool of sound sources as its children. PlayAudio checks the
 * player's music or sound switch and picks a source: the background one, a sound already playing
 * the same name, or an idle pooled one. It then sets the clip, loop and position, and plays. Clips
 * are loaded from Resources and cached by name. OnSystemInit creates the root, and OnSystemDestroy
 * destroys it and clears the pool and the cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips by name ("Audio/{name}") on AudioSources kept under one root object. At most one
/// background track plays; sounds play beside it. Music follows PlayerData.IsMusicOpen and sounds
/// follow PlayerData.IsSoundOpen.
/// </summary>
public class AudioManager : SystemBase
{
    private const string AUDIO_PATH = "Audio/{0}";
    private const string ROOT_NAME = "AudioManager";

    private static object mLock = new object();
    private static AudioManager mInstance = null;

    public static AudioManager Instance
    {
        get
        {
            // The lock keeps two threads from each creating an instance.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new AudioManager();
                }
                return mInstance;
            }
        }
    }

    private GameObject mRoot = null;
    private AudioSource mBackground = null;
    private List<AudioSource> mSounds = new List<AudioSource>();
    private Dictionary<string, AudioClip> mClips = new Dictionary<string, AudioClip>();

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        GetRoot();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        if (mRoot != null)
        {
            Object.Destroy(mRoot);
        }
        mRoot = null;
        mBackground = null;
        mSounds.Clear();
        mClips.Clear();
    }

    /// <summary>
    /// Plays the clip at parent's position. loop repeats it; with replace a sound already playing
    /// under this name is restarted instead of played a second time. BgMusic replaces the running
    /// background track.
    /// </summary>
    public void PlayAudio(string name, Transform parent = null, bool loop = false, bool replace = true, EnumDataDef.AudioType type = EnumDataDef.AudioType.Sound, float delay = 0)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        // Without PlayerData, both the music switch and the sound switch count as on.
        PlayerData pd = DataCenter.Instance.PlayerData;
        AudioSource source;
        if (type == EnumDataDef.AudioType.BgMusic)
        {
            if (pd != null && !pd.IsMusicOpen)
            {
                return;
            }
            if (mBackground == null)
            {
                mBackground = CreateSource("Background");
            }
            source = mBackground;
            // The old track is stopped before the new clip is assigned.
            source.Stop();
        }
        else
        {
            if (pd != null && !pd.IsSoundOpen)
            {
                return;
            }
            // With replace false no playing source is reused, so the same sound can play several
            // times at once.
            source = replace ? FindSound(name) : null;
            if (source == null)
            {
                source = FindFreeSound();
            }
            source.Stop();
        }

        source.clip = GetClip(name);
        source.loop = loop;
        if (parent != null)
        {
            source.transform.position = parent.position;
        }
        if (delay > 0)
        {
            source.PlayDelayed(delay);
        }
        else
        {
            source.Play();
        }
    }

    public void StopBackground()
    {
        if (mBackground != null)
        {
            mBackground.Stop();
        }
    }

    /// <summary>
    /// Stops every sound; the background track keeps playing.
    /// </summary>
    public void StopAllMusic()
    {
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (mSounds[i] != null)
            {
                mSounds[i].Stop();
            }
        }
    }

    public bool IsAudioPlaying(string name)
    {
        if (IsPlaying(mBackground, name))
        {
            return true;
        }
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (IsPlaying(mSounds[i], name))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsPlaying(AudioSource source, string name)
    {
        return source != null && source.clip != null && source.isPlaying && source.clip.name == name;
    }

    private AudioSource FindSound(string name)
    {
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (IsPlaying(mSounds[i], name))
            {
                return mSounds[i];
            }
        }
        return null;
    }

    private AudioSource FindFreeSound()
    {
        // Destroyed Unity objects compare equal to null, so sources destroyed outside this class
        // drop out of the pool here.
        mSounds.RemoveAll(s => s == null);
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (!mSounds[i].isPlaying)
            {
                return mSounds[i];
            }
        }
        // The pool only grows; with three sources already present the new one is named "Sound3".
        AudioSource source = CreateSource("Sound" + mSounds.Count);
        mSounds.Add(source);
        return source;
    }

    private AudioClip GetClip(string name)
    {
        AudioClip clip;
        // A name whose cached clip is null, because it was missing or destroyed, is loaded again
        // on each call.
        if (!mClips.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load<AudioClip>(string.Format(AUDIO_PATH, name));
            if (clip != null)
            {
                // Renaming the clip to the requested name lets IsPlaying compare clip.name with
                // the names callers pass in.
                clip.name = name;
            }
            mClips[name] = clip;
        }
        return clip;
    }

    private AudioSource CreateSource(string objName)
    {
        GameObject go = new GameObject(objName);
        go.transform.SetParent(GetRoot().transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    private GameObject GetRoot()
    {
        if (mRoot == null)
        {
            mRoot = new GameObject(ROOT_NAME);
            // The root and its sources survive scene loads.
            Object.DontDestroyOnLoad(mRoot);
            // A new root has no sources under it, so the old references are dropped and rebuilt on
            // demand.
            mBackground = null;
            mSounds.Clear();
        }
        return mRoot;
    }
}
