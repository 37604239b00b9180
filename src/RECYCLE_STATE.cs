/*
 * Recycling states in order: ABANDONED 0, PREPARED 1, OCCUPIED 2.
 */
using UnityEngine;

public enum RECYCLE_STATE
{
	ABANDONED		= 0,
	PREPARED,
	OCCUPIED
}
