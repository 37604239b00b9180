/*
 * A handler notified on popup entry, with an untyped parameter, and on popup exit.
 */
using UnityEngine;

public interface IPopupWnd : IHandlerBase
{
	void OnEnterPopup( object param);

	void OnLeavePopup();
}
