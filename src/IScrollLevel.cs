/*
 * Adds a per-level update to IScrollPage; the implementer reports through the out flag whether the
 * level is enabled.
 */
using UnityEngine;

public interface IScrollLevel : IScrollPage
{
	void	OnUpdateLevel( tk2dUIScrollPage scrollPage, GameObject level, int pageIndex, int levelIndex, out bool enable);
}
