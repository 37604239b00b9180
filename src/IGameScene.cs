/*
 * A handler told when its scene is entered, with an untyped parameter, and left.
 */
using UnityEngine;

public interface IGameScene : IHandlerBase
{
	void OnEnterScene( object param);

	void OnLeaveScene();
}
