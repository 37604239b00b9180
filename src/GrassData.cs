/*
 * Serializable record of one grass sprite's pattern, placement and size.
 */
using UnityEngine;

[System.Serializable]
public class GrassData
{
    public int patternType;
    public Vector2 position = Vector2.zero;
    public float rotationZ = 0;
    public Vector2 scale;
    public Vector2 spriteSize;
}
