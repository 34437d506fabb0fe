using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled road piece of a section. The prefab marks its start, end and dead points and the safe
/// points where a revived role is put back (Section.GetNearestRebornPosition).
/// </summary>
public class RoadBase : MonoBehaviour
{
    [SerializeField]
    public Transform startPointTransform;
    [SerializeField]
    public Transform endPointTransform;
    [SerializeField]
    public Transform deadPointTransform;
    [SerializeField]
    public List<Transform> roadSafeRebornPoint = new List<Transform>();

    public void Init()
    {
        gameObject.SetActive(true);
        OnInit();
    }

    /// <summary>
    /// Back to the road pool.
    /// </summary>
    public void Recycle()
    {
        OnRecycle();
        SpawnManager.Instance.DespawnRoad(transform);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnRecycle()
    {
    }
}
