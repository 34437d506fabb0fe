using UnityEngine;

/// <summary>
/// Base of the game's logic objects (boss, obstacle and monster behaviours, global logics). A plain
/// class: the owner drives it through Init, Update, Active, Deactive and Destroy.
/// </summary>
public class LogicBase
{
    public void Init()
    {
        OnLogicInit();
    }

    /// <summary>
    /// Runs whether or not the logic was activated: monster logics are only initialised.
    /// </summary>
    public void Update(float deltaTime)
    {
        OnLogicUpdate(deltaTime);
    }

    public void Destroy()
    {
        OnLogicDestroy();
    }

    public void Active()
    {
        OnActive();
    }

    public void Deactive()
    {
        OnDeactive();
    }

    public virtual void OnLevelGoingUnload()
    {
    }

    public virtual void OnLevelWasLoaded(int levelId)
    {
    }

    protected virtual void OnLogicInit()
    {
    }

    protected virtual void OnLogicUpdate(float deltaTime)
    {
    }

    protected virtual void OnLogicDestroy()
    {
    }

    protected virtual void OnActive()
    {
    }

    protected virtual void OnDeactive()
    {
    }

    /// <summary>
    /// Lets logics find scene objects the way a MonoBehaviour would.
    /// </summary>
    protected static T[] FindObjectsOfType<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>();
    }
}
