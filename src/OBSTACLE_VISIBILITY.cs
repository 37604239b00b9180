/*
 * Obstacle display modes: VISIBLE 0, INVISIBLE 1, BLINKING 2.
 */
using UnityEngine;

public enum OBSTACLE_VISIBILITY
{
	VISIBLE = 0,
	INVISIBLE,
	BLINKING
}
