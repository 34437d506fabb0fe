/*
 * Loads a Material from Resources at mPath through ResObject's OnInit and OnDestroy hooks, and
 * exposes it as pMaterial.
 */
using UnityEngine;

/// <summary>
/// A loaded material (pMaterial). Destroy drops it.
/// </summary>
public class ResMaterial : ResObject
{
    private Material mMaterial = null;

    public Material pMaterial
    {
        get { return mMaterial; }
    }

    /// <summary>
    /// Returns false on an empty path or a failed load, with pMaterial left null.
    /// </summary>
    protected override bool OnInit()
    {
        if (string.IsNullOrEmpty(mPath))
        {
            return false;
        }
        mMaterial = Resources.Load<Material>(mPath);
        if (mMaterial == null)
        {
            mMaterial = null;
            return false;
        }
        return true;
    }

    protected override void OnDestroy()
    {
        mMaterial = null;
        base.OnDestroy();
    }
}
