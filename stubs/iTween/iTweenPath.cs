// Stand-in for the iTween plugin's iTweenPath: the path component a prefab would carry (nodes, no drawing).
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    // Two nodes, as a new path has.
    public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };

    public int nodeCount
    {
        get { return nodes == null ? 0 : nodes.Count; }
    }
}
