using UnityEngine;

/// <summary>
/// A loaded prefab (pPrefab) and, when made with an instance, a copy of it (pGameObject).
/// ReleaseGameObject destroys the copy and keeps the prefab; Destroy destroys the copy and drops
/// both. Engine objects are touched only from the thread that loaded them (the finalizer of
/// ResObject runs elsewhere).
/// </summary>
public class ResGameObject : ResObject
{
    private GameObject mPrefab = null;
    private GameObject mGameObject = null;
    private int mThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

    public GameObject pPrefab
    {
        get { return mPrefab; }
    }

    public GameObject pGameObject
    {
        get { return mGameObject; }
    }

    public void ReleaseGameObject()
    {
        if (mGameObject != null && OnOwnerThread())
        {
            Object.Destroy(mGameObject);
        }
        mGameObject = null;
    }

    protected override bool OnInit()
    {
        if (string.IsNullOrEmpty(mPath))
        {
            return false;
        }
        mPrefab = Resources.Load<GameObject>(mPath);
        if (mPrefab == null)
        {
            mPrefab = null;
            return false;
        }
        if (mCreateDefaultInstance)
        {
            mGameObject = Object.Instantiate<GameObject>(mPrefab);
            mGameObject.name = mPrefab.name;
        }
        return true;
    }

    protected override void OnDestroy()
    {
        ReleaseGameObject();
        mPrefab = null;
        base.OnDestroy();
    }

    private bool OnOwnerThread()
    {
        return System.Threading.Thread.CurrentThread.ManagedThreadId == mThreadId;
    }
}
