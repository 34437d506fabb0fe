/*
 * Component holding an integer Id; only the one-argument Init stores it, and the other hooks do
 * nothing.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{
    public int Id;
    public virtual void Init(int id)
    {
        Id = id;
    }

    public virtual void Init(int id, Transform parent)
    {
    }

    public virtual void Execute(float deltaTime)
    {
    }

    public virtual void Exit()
    {
    }
}
