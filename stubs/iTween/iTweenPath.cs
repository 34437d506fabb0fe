// Stand-in for the iTween plugin's iTweenPath: the path component a prefab would carry (named nodes, no drawing).
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public Color pathColor = Color.cyan;
    public bool pathVisible = true;
    // Two nodes, as a new path has.
    public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };

    public int nodeCount
    {
        get { return nodes == null ? 0 : nodes.Count; }
    }

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(pathName))
            paths[pathName.ToLower()] = this;
    }

    void OnDisable()
    {
        iTweenPath p;
        if (!string.IsNullOrEmpty(pathName) && paths.TryGetValue(pathName.ToLower(), out p) && p == this)
            paths.Remove(pathName.ToLower());
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath p;
        if (requestedName != null && paths.TryGetValue(requestedName.ToLower(), out p))
            return p.nodes.ToArray();
        return null;
    }
}
