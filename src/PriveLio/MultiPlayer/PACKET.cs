/*
 * Multiplayer packet kinds numbered from 1, so no kind has the value 0.
 */
using UnityEngine;

namespace PriveLio.MultiPlayer
{
	public enum PACKET
	{
		READY = 1,
		PLAY,
		FIN,
		REQFIN,
		REMATCH
	}
}
