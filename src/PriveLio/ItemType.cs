/*
 * Two item kinds, with Cash2Item as 0 and Action2Item as 1.
 */
using UnityEngine;

namespace PriveLio
{
	public enum ItemType
	{
		Cash2Item = 0,
		Action2Item
	}
}
