/*
 * Obstacle switch labels: APPLE 0, BANANA 1, and NONE placed last as 2 rather than at zero.
 */
using UnityEngine;

public enum OBSTACLE_SWITCHNUM
{
	APPLE = 0,
	BANANA,
	NONE
}
