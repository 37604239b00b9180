/*
 * Extension methods on Transform: a recursive search that gathers every descendant GameObject with
 * a matching tag, and setters that overwrite chosen parts of localPosition or localScale and keep
 * the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
    // FindChildObjectsWithTag // TransformExtentions – List
    public static List<GameObject> FindChildObjectsWithTag(this Transform parent, string tag)
    {
        // Each call builds a new list, and each recursive call's results are appended after the
        // child itself, giving depth-first pre-order; the parent itself is never tested.
        List<GameObject> taggedGameObjects = new List<GameObject>();

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.tag == tag)
            {
                taggedGameObjects.Add(child.gameObject);
            }
            if (child.childCount > 0)
            {
                // Recursion goes only into children that have children, which avoids calls that
                // would return empty lists.
                taggedGameObjects.AddRange(FindChildObjectsWithTag(child, tag));
            }
        }
        return taggedGameObjects;
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        // localPosition returns a copy of a Vector3 struct, so the copy is edited and assigned
        // back; writing transform.localPosition.x directly does not compile.
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }

    public static void SetLocalPositionXY(this Transform transform, float x, float y)
    {
        Vector3 position = transform.localPosition;
        position.x = x;
        position.y = y;
        transform.localPosition = position;
    }

    public static void SetLocalScaleXY(this Transform transform, float x, float y)
    {
        // Same copy-edit-assign pattern as the position setters; z keeps its old value.
        Vector3 scale = transform.localScale;
        scale.x = x;
        scale.y = y;
        transform.localScale = scale;
    }
}
