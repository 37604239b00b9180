/*
 * Popup offering a hint for 20 coins. NO slides it out, deactivates it and clears GameManager's
 * pushHintBtn. YES passes 20 to UpdateCoinRecord and shows the hint once the slide-out ends.
 */
using UnityEngine;
using DG.Tweening;

public class UseCoinForHintPopupHandler : MonoBehaviour 
{
	public GameObject movePart;
	public UILabel coinText;
	// Use this for initialization
	void Start () 
	{
		coinText.text = ReferenceBook.CoinString;
	}
	
	public void NO ()
	{
		movePart.transform.DOLocalMoveY (1050f, 0.5f, false).SetEase (Ease.OutBack).OnComplete (() => {
			gameObject.SetActive (false);
			GameManager.Instance.pushHintBtn = false;
		});
	}

	public void YES ()
	{
		// The label is computed from the balance before the record call, so it shows the result; a
		// balance of 50 displays as 30.
		int coin = ReferenceBook.CoinInt - 20;
		coinText.text = coin.ToString ();

		ReferenceBook.UpdateCoinRecord (20, true);
			
		WellaZo.SoundController.Instance.PlaySound (WellaZo.SoundController.Instance.coinGetting, true, 1f);
		movePart.transform.DOLocalMoveY (1050f, 0.7f, false).SetEase (Ease.OutBack).OnComplete (() => {
			GameManager.Instance.ShowHint ();
			gameObject.SetActive (false);
		});
	}
}
