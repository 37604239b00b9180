/*
 * Quest progress states in order: TRACKING 0, ACHIEVED 1, REWARDED 2.
 */
using UnityEngine;

namespace PriveLio.Quest
{
	public enum STATE
	{
		TRACKING = 0,
		ACHIEVED,
		REWARDED
	}
}
