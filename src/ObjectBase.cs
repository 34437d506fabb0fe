/// <summary>
/// Base of the game's plain (non-MonoBehaviour) objects. The public lifecycle calls forward to the
/// protected hooks. Update, FixedUpdate and LateUpdate run whether or not Init was called; Destroy
/// runs OnDestroy once until the next Init.
/// </summary>
public abstract class ObjectBase
{
    private bool mDestroyed = false;

    public void Init()
    {
        mDestroyed = false;
        OnInit();
    }

    public void Destroy()
    {
        if (mDestroyed)
        {
            return;
        }
        mDestroyed = true;
        OnDestroy();
    }

    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }

    public void FixedUpdate(float deltaTime)
    {
        OnFixedUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        OnLateUpdate(deltaTime);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnFixedUpdate(float deltaTime)
    {
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }
}
