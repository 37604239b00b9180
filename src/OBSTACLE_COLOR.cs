/*
 * Obstacle colors numbered 0 to 3; the written 00 is simply zero.
 */
using UnityEngine;


public enum OBSTACLE_COLOR
{
	YELLOW = 00,
	MINT,
    GREEN,
    PINK
}
