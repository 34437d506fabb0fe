/*
 * Lazily created singleton that starts particle effects through new MiscUIAnimation instances and
 * hands back an incrementing id with the particle system. It keeps each instance in a list so
 * StopEffect can destroy the spawned object by that id.
 */
using UGUI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class MiscUIAnimationManager : SystemBase
{
    static object mLock = new object();
    private static MiscUIAnimationManager mInstance = null;

    public static MiscUIAnimationManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MiscUIAnimationManager();
                }
                return mInstance;
            }
        }
    }

    private int mIdCount;
    private List<MiscUIAnimation> mMiscUIAnimationObjList = new List<MiscUIAnimation>();


    public EffectSometing PlayEffect(Transform tf, string Path, Vector3 scale,UIBoxBase uiBoxBase = null, bool Loop = false,bool behindCanvas = false)
    {
        MiscUIAnimation mui = new MiscUIAnimation();
        // Pre-increment makes ids start at 1, and the same value is returned in EffectID. Every
        // call adds to the list, even when loading failed; the entry stays until StopEffect gets
        // its id.
        ParticleSystem particle = mui.EffectPlay(tf, Path, scale, uiBoxBase, ++mIdCount, Loop, behindCanvas);
        mMiscUIAnimationObjList.Add(mui);
        return new EffectSometing() { EffectID = mIdCount, pSystem = particle };
    }

    public void StopEffect(int id)
    {
        for (int i = 0; i < mMiscUIAnimationObjList.Count; i++)
        {
            if (mMiscUIAnimationObjList[i].pId == id)
            {
                // Unity's null comparison is also true for an object already destroyed by its own
                // timer.
                if (mMiscUIAnimationObjList[i].obscore != null)
                {
                    GameObject.Destroy(mMiscUIAnimationObjList[i].obscore);
                }
                mMiscUIAnimationObjList.RemoveAt(i);
                break;
            }
        }
    }
}
