using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Depth-first search of all descendants, not including parent, for a tag.
/// </summary>
public static class TransformExtensions
{
    // FindChildObjectsWithTag // TransformExtentions – List
    public static List<GameObject> FindChildObjectsWithTag(this Transform parent, string tag)
    {
        List<GameObject> taggedGameObjects = new List<GameObject>();

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // Matching objects are added before their own children, so results follow
            // parent-before-child order.
            if (child.tag == tag)
            {
                taggedGameObjects.Add(child.gameObject);
            }
            if (child.childCount > 0)
            {
                taggedGameObjects.AddRange(FindChildObjectsWithTag(child, tag));
            }
        }
        return taggedGameObjects;
    }
}
