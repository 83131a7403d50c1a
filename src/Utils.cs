/*
 * Finds and walks child objects by name in a transform hierarchy.
 */
using System;
using UnityEngine;

public static class Utils
{
    public static T bindObject<T>(string name, Transform parent) where T : Component
    {
        GameObject found = getFirstGameObjectInChilds(parent.gameObject, name);
        // Gives null when no child has the name or when the first one found lacks a T; later
        // matches are not tried.
        return found == null ? null : found.GetComponent<T>();
    }

    // Depth first: a child, then its descendants, then the next child; the root itself is not matched.
    public static GameObject getFirstGameObjectInChilds(GameObject root, string name)
    {
        for (int i = 0; i < root.transform.childCount; i++)
        {
            Transform child = root.transform.GetChild(i);
            GameObject found = child.name == name ? child.gameObject : getFirstGameObjectInChilds(child.gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    public static void applyToAllObjectsRecursively(Transform root, Action<GameObject> action)
    {
        // Unlike the search, this runs on the root first, then on each child's whole subtree in
        // order.
        action(root.gameObject);
        for (int i = 0; i < root.childCount; i++)
        {
            applyToAllObjectsRecursively(root.GetChild(i), action);
        }
    }
}
