/*
 * A handler notified on overlay entry, with an untyped parameter, and on overlay exit.
 */
using UnityEngine;

public interface IUIOverlay : IHandlerBase
{
	void OnEnterUIOveray( object param);

	void OnLeaveUIOveray();
}
