/*
 * Game round stages in order, Prepare as 0 through GameOver as 4.
 */
using UnityEngine;

public enum GameState 
{
	Prepare = 0,
	Playing,
	Paused,
	PreGameOver,
	GameOver
}
