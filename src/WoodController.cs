/*
 * Plays the wood impact sound when this dynamic body hits anything not tagged Line, but only
 * during play and at least one second after the first drawing ended.
 */
using UnityEngine;
using System;
using WellaZo;

public class WoodController : ObstacleManager
{
	[HideInInspector]
	public bool effectSounding;
	void OnCollisionEnter2D(Collision2D other)
	{
		if (GameManager.Instance.GameState != GameState.Playing)
			return;
		if ((DateTime.Now - GameManager.firstDrawingEndTime).TotalSeconds < 1.0f)
			return;
		if (GetComponent<Rigidbody2D>()) {
			if (other.gameObject.tag == "Line")
				return;
			if (GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic){
				if (other.gameObject.GetComponent<Rigidbody2D>() && other.gameObject.GetComponent<WoodController>()) {
					// When two wood bodies meet, this one plays only if the other isn't already
					// sounding, so a single impact gives one sound; the callback clears the flag.
					if (!other.gameObject.GetComponent<WoodController>().effectSounding) {
						effectSounding = true;
						SoundController.Instance.PlayWoodEffectSound (() => {
							effectSounding = false;
						});
					}
				} else {
					effectSounding = true;
					SoundController.Instance.PlayWoodEffectSound (() => {
						effectSounding = false;
					});
				}
			}
		}
	}
}
