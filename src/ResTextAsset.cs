/*
 * Loads a TextAsset from Resources at mPath through ResObject's OnInit and OnDestroy hooks, and
 * exposes it as pText.
 */
using UnityEngine;

/// <summary>
/// A loaded text asset (pText). Destroy drops it.
/// </summary>
public class ResTextAsset : ResObject
{
    private TextAsset mText = null;

    public TextAsset pText
    {
        get { return mText; }
    }

    protected override bool OnInit()
    {
        if (string.IsNullOrEmpty(mPath))
        {
            return false;
        }
        mText = Resources.Load<TextAsset>(mPath);
        if (mText == null)
        {
            mText = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears the reference before the base teardown, so pText reads null afterwards.
    /// </summary>
    protected override void OnDestroy()
    {
        mText = null;
        base.OnDestroy();
    }
}
