using UnityEngine;

/// <summary>
/// Base of the seed ball. Reports the seed's contacts to the GameManager: stars, the avocado body
/// and deadly obstacles.
/// </summary>
public abstract class BallController : MonoBehaviour
{
	protected GameManager gameManager;
	protected Rigidbody2D rigid2D;
	[HideInInspector]
	public bool isTeleporting;

	public abstract void MoveByFan(FAN_DIRECTION direction, float fanSpeed = 0.0f);

	public abstract void StopFanEffect();

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Star"))
		{
			gameManager.CollectStar(other.gameObject);
		}
		else if (other.gameObject.CompareTag("AvocadoBody"))
		{
			gameManager.WinGame();
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		ObstacleId obstacle = other.gameObject.GetComponent<ObstacleId>();
		if (obstacle != null && obstacle.isDeadObstacle)
		{
			gameManager.LoseGame();
		}
	}
}
