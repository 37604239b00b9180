/*
 * Keeps a UI brush sprite under the pointer and, once activated, plays a looping wobble rotation
 * only while the mouse is moving. The sprite is chosen from the saved line item, or a fixed brush
 * during a line free try. Fading out kills the wobble, then parks and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class PenController : MonoBehaviour
{
	private Sequence sequence;
	private List<float> tValue = new List<float>();
	public Camera uiCamera;


	// Use this for initialization
	void Start ()
	{
		int using_id = PlayerPrefs.GetInt(ReferenceBook.USING_LINE, 0);
		string item_name = ReferenceBook.lineItems[using_id].item_name;
		// The brush name is built from the item name's first underscore part, so an item named
		// pencil_line gives pencil_brush.
		if (Director.currentFreeType == Director.FREE_TRY_TYPE.LINE)
			GetComponent<UISprite>().spriteName = "brush_brush";
		else
			GetComponent<UISprite>().spriteName = item_name.Split('_')[0].Trim() + "_brush";
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a depth, so z = 10 places the pen 10 units in front of the UI
		// camera.
		mousePos.z = 10;
		this.transform.position = uiCamera.ScreenToWorldPoint(mousePos);

		if (!HasMouseMoved() && sequence.IsPlaying())
			sequence.Pause ();

		if (HasMouseMoved() && !sequence.IsPlaying())
			sequence.Play ();
	}

	private bool HasMouseMoved()
	{
		return Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0;
	}

	public void Activate()
	{
		sequence = DOTween.Sequence ();
		StopAllCoroutines ();
		GetComponent<UISprite>().color = new Color32 (255, 255, 255, 255);
		SetMoving ();
	}

	private void SetMoving()
	{
		tValue.Clear ();
		// Sixteen angles alternate between 310–329 and 340–359 degrees, since integer Random.Range
		// excludes its upper bound, so the pen tilts back and forth.
		for (int i = 0; i < 8; i ++) {
			tValue.Add(UnityEngine.Random.Range(310, 330));
			tValue.Add(UnityEngine.Random.Range(340, 360));
		}
		for (int i = 0; i < 16; i ++) {
			var tween = transform.DOLocalRotateQuaternion( Quaternion.Euler( 0, 0, tValue[i] ), 0.3f );
			sequence.Append (tween);
		}
		sequence.SetLoops (-1);
		sequence.Play ();
	}

	public void SetTransparent()
	{
		DOTween.Kill (sequence);
		StartCoroutine(fadeOut(this.GetComponent<UISprite>(), 0.3f));
	}

	IEnumerator fadeOut(UISprite MySprite, float duration)
	{
		float counter = 0;
		
		//Get current color
		Color spriteColor = MySprite.color;
		
		while (counter < duration)
		{
			counter += Time.deltaTime;
			float alpha = Mathf.Lerp(1, 0, counter / duration);
			//Fade sprite
			MySprite.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, alpha);
			
			yield return null;
		}
		gameObject.transform.localPosition = Vector3.one * 10000;
		gameObject.SetActive(false);
	}

}
