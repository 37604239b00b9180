/*
 * Trigger relay for a fan. When GameManager.Instance.seed enters, its BallController is pushed
 * with the mother fan's direction and windStrength, and when it leaves, the fan effect stops.
 */
using UnityEngine; using System; using DG.Tweening;
using System.Collections; using System.Collections.Generic;

public class FanEffecter : MonoBehaviour
{
    public FanController mother;

    void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == GameManager.Instance.seed)
		{
			other.gameObject.GetComponent<BallController>().MoveByFan(mother.myDirection, mother.windStrength);
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject == GameManager.Instance.seed)
		{
			other.gameObject.GetComponent<BallController>().StopFanEffect();
		}
	}
}
