/*
 * Base contract for the scene, popup and overlay handlers: a single data-exchange call.
 */
using UnityEngine;

public interface IHandlerBase
{
	void DoDataExchange();
}
