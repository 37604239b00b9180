/*
 * Serializable hint placement: a sprite id plus 2D position, rotation and scale.
 */
using UnityEngine;

[System.Serializable]
public class HintData
{
	public string spriteId;

	public Vector2 position;
	public Quaternion rotation;
	public Vector2 scale;
}
