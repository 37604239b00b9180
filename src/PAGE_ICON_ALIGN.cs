/*
 * Page icon placement, where 0 disables the icon and 1 and 2 place it.
 */
using UnityEngine;

public enum PAGE_ICON_ALIGN
{
	DISABLE			= 0,
	TOP,
	BOTTOM
}
