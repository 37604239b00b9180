/*
 * Shows the current character's "hit" face on a child renderer and flips it between sides. The
 * index comes from the free-trial item during a character trial, otherwise from the saved choice
 * with default 0. SeedFace repeats that lookup and also resets the face to the left-side offset.
 */
using UnityEngine;

public class SeedFaceController : MonoBehaviour 
{
	public SpriteRenderer seedFace;
	int faceNum;

	void Awake()
	{
		if(Director.currentFreeType == Director.FREE_TRY_TYPE.CHARACTER)
		{
			faceNum = Director.Instance.freeTrialItemIndex;
		}
		else
		{
			faceNum = PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0);
		}
		seedFace.sprite = ReferenceBook.getSeedFaceSprite(faceNum, "hit");
	}

	public void SeedFace()
	{
		if(Director.currentFreeType == Director.FREE_TRY_TYPE.CHARACTER)
		{
			faceNum = Director.Instance.freeTrialItemIndex;
		}
		else
		{
			faceNum = PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0);
		}
		seedFace.sprite = ReferenceBook.getSeedFaceSprite(faceNum, "hit");
		seedFace.gameObject.transform.localPosition = new Vector2(-12f, -19f);
	}

	public void SetRightSideFace()
	{
		// The mirrored face needs its own offset, (14, -19) instead of (-12, -19); assigning a
		// Vector2 sets local z to 0.
		seedFace.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
		seedFace.gameObject.transform.localPosition = new Vector2(14f, -19f);
	}

	public void SetLeftSideFace()
	{
		seedFace.gameObject.transform.localScale = Vector3.one;
		seedFace.gameObject.transform.localPosition = new Vector2(-12f, -19f);
	}
}
