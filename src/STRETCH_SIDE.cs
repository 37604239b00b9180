/*
 * Which side stretches: VIRTICAL 0, HORIZONTAL 1, or BOTH 2.
 */
using UnityEngine;

public enum STRETCH_SIDE
{
	VIRTICAL 	= 0,
	HORIZONTAL,
	BOTH
}
