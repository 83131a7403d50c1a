using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// load fetches each path in materialPaths into a list and then fires onLoad; unload only clears
/// the list.
/// </summary>
public class MaterialLoader : MonoBehaviour
{
    public string[] materialPaths = new string[0];
    public event Action onLoad;
    private List<UnityEngine.Object> materials = new List<UnityEngine.Object>();

    public void load()
    {
        foreach (string path in materialPaths)
        {
            // Each load appends, so a second call without unload lists every path twice.
            materials.Add(Resources.Load(path));
        }
        if (onLoad != null) onLoad();
    }

    public void unload()
    {
        materials.Clear();
    }
}
