/*
 * Popup for skipping a level with coins. Init refreshes the coin label and slides the panel in
 * with an OutBack ease, and No slides it out to y 5000 and deactivates it. Yes passes 100 to
 * UpdateCoinRecord, and once the slide-out ends it hands the skip to the level-selection UI
 * manager.
 */
using UnityEngine;
using DG.Tweening;
using WellaZo;

public class SkipLevelPanelHandler : MonoBehaviour 
{
	public GameObject movePart;
	public LevelSelectionUIManager uiManager;
	public UILabel coin;
	
	public void Init (){
		coin.text = ReferenceBook.CoinString;
		SoundController.Instance.PlaySound (SoundController.Instance.popup, true, 1f);
		movePart.transform.DOLocalMoveY (0f, 0.7f, false).SetEase(Ease.OutBack);
	}

	public void No(){
		SoundController.Instance.PlaySound (SoundController.Instance.popup, true, 1f);
		movePart.transform.DOLocalMoveY (5000f, 0.7f, false).SetEase(Ease.OutBack).OnComplete (() => {
			gameObject.SetActive (false);
		});
	}

	public void Yes(){
        SoundController.Instance.PlaySound(SoundController.Instance.coinGetting, true, 1f);
        ReferenceBook.UpdateCoinRecord(100, true);
		// The label is updated from its own text, so it must hold a plain integer, for example
		// "350" becomes "250"; int.Parse throws on anything else.
		coin.text = (int.Parse (coin.text) - 100).ToString ();
		SoundController.Instance.PlaySound (SoundController.Instance.popup, true, 1f);
		movePart.transform.DOLocalMoveY (5000f, 0.7f, false).SetEase(Ease.OutBack).OnComplete (() => {
			uiManager.UseCoinForSkipLevel ();
			gameObject.SetActive (false);
		});
	}
}
