/*
 * Seed ball that picks its character look at start and answers fans by changing gravity scale or
 * horizontal velocity. Start uses the free-trial character during a character trial and otherwise
 * the saved choice (default 0). It sets the idle face and publishes that character's item to
 * GameManager.seedInfo. StopFanEffect undoes any fan by restoring gravity scale 1.
 */
using UnityEngine;

public class SeedController : BallController
{
	void Start()
	{	
		gameManager = FindObjectOfType<GameManager>();	
		rigid2D = GetComponent<Rigidbody2D>();
		int characterIndex;
		if (Director.currentFreeType == Director.FREE_TRY_TYPE.CHARACTER)
		{
			characterIndex = Director.Instance.freeTrialItemIndex;
		}
		else
		{
			characterIndex = PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0);
		}

		GetComponent<SpriteRenderer>().sprite = ReferenceBook.getSeedFaceSprite(characterIndex, "idle");
		GameManager.seedInfo = ReferenceBook.characterItems[characterIndex];
	}

	/// <summary>
	/// Up and down fans set gravity scale straight to fanSpeed, so the default 0 leaves the seed
	/// without gravity. Side fans lighten gravity to 0.3 and set the horizontal speed.
	/// </summary>
	public override void MoveByFan(FAN_DIRECTION direction, float fanSpeed = 0.0f)
	{
		switch (direction)
		{
		case FAN_DIRECTION.TO_UP:
			GetComponent<Rigidbody2D>().gravityScale = fanSpeed;
			break;
		
		case FAN_DIRECTION.TO_BOTTOM:
			GetComponent<Rigidbody2D>().gravityScale = fanSpeed;
			break;

		case FAN_DIRECTION.TO_LEFT:
			GetComponent<Rigidbody2D>().gravityScale = 0.3f;
			MoveLeft(fanSpeed);
			break;

		case FAN_DIRECTION.TO_RIGHT:
			GetComponent<Rigidbody2D>().gravityScale = 0.3f;
			MoveRight(fanSpeed);
				break;
		}
	}

	void MoveLeft(float speed)
	{
		// Only x is replaced; speed 5 with a current y velocity of -2 gives (-5, -2).
		rigid2D.velocity = new Vector2(-speed, rigid2D.velocity.y);
	}

	void MoveRight(float speed)
	{
		rigid2D.velocity = new Vector2(speed, rigid2D.velocity.y);
	}

	public override void StopFanEffect()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1.0f;
	}
}
