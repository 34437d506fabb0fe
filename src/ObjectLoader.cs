using System;
using UnityEngine;

/// <summary>
/// Loads resources by their Resources path. A path given with a file extension (".csv", ".json",
/// ".xml", ".txt") is loaded without it, as Resources paths have none. Every loader returns null
/// when the resource is not there.
/// </summary>
public static class ObjectLoader
{
    private static readonly string[] Extensions = { ".csv", ".json", ".xml", ".txt" };

    /// <summary>
    /// Loads a prefab; with instantiate, pGameObject is a copy of it.
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool instantiate = true)
    {
        ResGameObject res = new ResGameObject();
        res.pPath = StripExtension(path);
        if (!res.Init(instantiate))
        {
            return null;
        }
        return res;
    }

    public static ResTextAsset LoadTextAsset(string path)
    {
        ResTextAsset res = new ResTextAsset();
        res.pPath = StripExtension(path);
        if (!res.Init())
        {
            return null;
        }
        return res;
    }

    public static ResMaterial LoadMaterial(string path)
    {
        ResMaterial res = new ResMaterial();
        res.pPath = StripExtension(path);
        if (!res.Init())
        {
            return null;
        }
        return res;
    }

    /// <summary>
    /// The sprite (an icon, a picture) at the path, or null.
    /// </summary>
    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        Sprite sprite = Resources.Load<Sprite>(StripExtension(path));
        return (sprite != null) ? sprite : null;
    }

    public static string StripExtension(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }
        for (int i = 0; i < Extensions.Length; i++)
        {
            if (path.EndsWith(Extensions[i], StringComparison.OrdinalIgnoreCase))
            {
                return path.Substring(0, path.Length - Extensions[i].Length);
            }
        }
        return path;
    }
}
