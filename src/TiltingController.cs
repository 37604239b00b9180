/*
 * Tilt power-up button whose gold price icon shows only while the saved coins cover TILT_PRICE;
 * otherwise the button is dimmed. Both Awake and every frame in Update check the balance.
 * Activation starts all physics and runs a ten-second coroutine that takes the price, pushes the
 * seed by device tilt and drains the gauge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TiltingController : MonoBehaviour
{
	public Image gauge;
	Rigidbody2D heroBall;

	public GameObject priceIcon;
	public Image icon;

	public GameObject tiltSign;

	float timeMax = 10f;
	bool hasEnoughMoney = true;
    
    void Awake()
    {
		int coin = PlayerPrefs.GetInt (ReferenceBook.COIN, 0);
		if (coin < ReferenceBook.TILT_PRICE)
		{
			hasEnoughMoney = false;

			if (priceIcon.activeSelf)
			{
				priceIcon.SetActive (false);
				icon.color = new Color32 (255, 255, 255, 61);
			}
		}
		else{
			hasEnoughMoney = true;
			
			if (!priceIcon.activeSelf)
			{
				priceIcon.SetActive (true);
				icon.color = new Color32 (254, 204, 53, 255);
			}
		}
    }

	public void TiltingActivation ()
	{

		if(!hasEnoughMoney)
			return;
			
		gauge.gameObject.SetActive (true);
		GameManager.Instance.StartAllPhysicsByTiltBtn ();
		heroBall = GameManager.Instance.seed.GetComponent<Rigidbody2D> ();

		DWATTHelper.logEvent ("TiltBtn", GameManager.levelLoaded );
		StartCoroutine (FillGauge ());
	}

	IEnumerator FillGauge ()
	{
		int coin = PlayerPrefs.GetInt (ReferenceBook.COIN, 0);
		// The price is written to PlayerPrefs without an explicit Save; Update sees the new
		// balance next frame and may dim the button.
		coin -= ReferenceBook.TILT_PRICE;

		PlayerPrefs.SetInt (ReferenceBook.COIN, coin);

		tiltSign.SetActive (true);

		float spendTime = 0.0f;

		while (spendTime < timeMax)
		{
			// Real frame time accumulates, so the loop lasts timeMax seconds; at 2.5 s the fill is
			// 1 - 2.5/10 = 0.75.
			spendTime += Time.deltaTime * 1f;

			// from 1 to 0.
			gauge.fillAmount = 1f - spendTime / timeMax;
			// Tilt x is scaled by 0.1 and y by 0.5, so a reading of (1, -1) adds force (0.1, -0.5)
			// each frame.
			Vector2 acc = new Vector2 (Input.acceleration.x * 0.1f, Input.acceleration.y * 0.5f);

			heroBall.AddForce (acc);

			yield return new WaitForEndOfFrame ();
		}
        
		tiltSign.SetActive (false);
	}

	void Update ()
	{

		int coin = PlayerPrefs.GetInt (ReferenceBook.COIN, 0);
		if (coin < ReferenceBook.TILT_PRICE)
		{
			hasEnoughMoney = false;

			if (priceIcon.activeSelf)
			{
				priceIcon.SetActive (false);
				icon.color = new Color32 (255, 255, 255, 61);
			}

		}
		else{
			hasEnoughMoney = true;

			if (!priceIcon.activeSelf)
			{
				priceIcon.SetActive (true);
				icon.color = new Color32 (254, 204, 53, 255);
			}
		}
	}
}
