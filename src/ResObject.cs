/// <summary>
/// Abstract base for a resource object's lifecycle. Init stores the default-instance flag and calls
/// OnInit. If OnInit returns false, which is the base behaviour, Init calls Destroy at once and
/// returns false. Destroy clears the init flag, then calls OnDestroy, which empties the path. The
/// finalizer calls Destroy only if the object is still initialised.
/// </summary>
public abstract class ResObject
{

	protected bool mInit;

    protected bool mCreateDefaultInstance;

    protected string mPath = string.Empty;

    public ResObject()
    {
        mInit = false;
    }

    public string pPath
    {
        get { return mPath; }
        set { mPath = value; }
    }

	public bool pInit
	{
		get { return mInit;}
	}

    ~ResObject()
    {
        if (mInit)
        {
            Destroy();
        }
    }

    public bool Init(bool createDefaultInstance = true)
    {
        mCreateDefaultInstance = createDefaultInstance;
        mInit = OnInit();
        if (!mInit)
        {
            Destroy();
        }
        return mInit;
    }

    public void Destroy()
    {
        mInit = false;
        OnDestroy();
    }

    protected virtual bool OnInit() 
    { 
        return false; 
    }
	
    protected virtual void OnDestroy()
    {
        mPath = string.Empty;
    }
}
