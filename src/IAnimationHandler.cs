/*
 * Implementers supply show and hide animations as enumerators that can run as coroutines.
 */
using UnityEngine;
using System.Collections;

public interface IAnimationHandler
{
	IEnumerator CoShowAnimation();
	IEnumerator CoHideAnimation();
}
