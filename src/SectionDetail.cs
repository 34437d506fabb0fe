/*
 * Tracks one section's detail IDs and the subset marked inactive, plus a flag set once InitFinish
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;


public class SectionDetail
{
    private bool mIsInit = false;
    private string mSectionID = string.Empty;
    private List<int> mDetailsList = new List<int>();
    private List<int> mDeactivityList = new List<int>();


    public string pSectionID { get { return mSectionID; } set { mSectionID = value; } }
    public bool pIsInit { get { return mIsInit; } }
    public int TotalCount { get { return mDetailsList.Count; } }
    public int DeactivityCount { get { return mDeactivityList.Count; } }

    public void InitFinish()
    {
        mIsInit = true;
    }

    public void AddDetails(int id)
    {
        // Duplicates are not filtered here, so TotalCount includes repeated IDs while
        // DeactivityCount counts each ID once.
        mDetailsList.Add(id);
    }

    public void AddDeactivity(int id)
    {
        if (mDeactivityList.Contains(id))
        {
            return;
        }

        mDeactivityList.Add(id);
    }

    public bool IsActivity(int id)
    {
        // An ID never marked inactive counts as active, even one that was never added as a detail.
        return !mDeactivityList.Contains(id);
    }
}
