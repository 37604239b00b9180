/*
 * Two price kinds, with Cash as 0 and Action as 1.
 */
using UnityEngine;

namespace PriveLio
{
	public enum PriceType
	{
		Cash = 0,
		Action
	}
}
