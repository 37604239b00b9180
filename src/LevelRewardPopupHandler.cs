/*
 * Runs a reward popup in which the player opens one of three gift boxes for 10, 20 or 30 coins,
 * then either takes the reward or doubles it through an ad. Start hides the reward parts, places
 * the ribbon, boxes and buttons off their final spots and slides the popup in, after which
 * StartAction drops the ribbon and boxes in turn. A box press fixes rewardCoin and choosenBoxIndex
 * and brings up the buttons. PushGet or PushDoubleReward then call ShowFlyingCoin, which flies a
 * coin to the counter, saves the new total and closes the popup. The boxPushed and btnPushed flags
 * let each stage accept only one press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PriveLio;
using static PriveLio.Context;
using WellaZo;

public class LevelRewardPopupHandler : MonoBehaviour {
	public GameObject movePart;
	public GameObject ribbon;
	public GameObject coinIcon;
	public UILabel coinText;
	public GameObject[] giftBoxes;
	public GameObject[] coinImages;
	public GameObject[] backLights;
	public UILabel[] giftCoinLabel;
	public GameObject buttons;
	public GameObject ribbonAndBoxes;

	bool ActionTime;

	int rewardCoin;
	int choosenBoxIndex;

	bool btnPushed;
	bool boxPushed;

	[Header("코인 날아가는 이펙트")]
	public GameObject starPang;
	public GameObject flyingCoin;
	public GameObject coinTwinkle;

	void Start () {
		foreach (GameObject _box in giftBoxes) {
			_box.SetActive(true);
			// Boxes and ribbon start at y 900 so that StartAction can drop them into place.
			_box.transform.SetLocalPositionY(900f);
		}

		foreach (GameObject _back in backLights) {
			_back.SetActive(false);
		}

		foreach (GameObject _img in coinImages) {
			_img.SetActive(false);
		}

		foreach (UILabel _label in giftCoinLabel) {
			_label.gameObject.SetActive(false);
		}

		coinText.text = ReferenceBook.CoinString;

		ribbon.transform.SetLocalPositionY (900f);
		buttons.transform.localPosition = new Vector3(0f, -400f, 0f);

		movePart.transform.DOLocalMoveY (0f, 0.5f).SetEase(Ease.OutBack).OnComplete (() => {
			StartCoroutine(StartAction());
		});
	}

	/// <summary>
	/// The ribbon drops first, and after 0.6 seconds the boxes follow 0.2 seconds apart. Each box
	/// wobbles through 345, 372, 355 and 360 degrees on landing, ending upright.
	/// </summary>
	IEnumerator StartAction () {
		ribbon.transform.DOLocalMoveY (350f, 0.6f).SetEase (Ease.OutBack).OnStart(()=>{
			SoundController.Instance.PlaySound(SoundController.Instance.giftPopupShow);
		});
		yield return new WaitForSeconds (0.6f);
		SoundController.Instance.PlaySound(SoundController.Instance.popup);
		giftBoxes [0].transform.DOLocalMoveY (13f, 0.5f).SetEase (Ease.OutBack).OnComplete (() => {
			Sequence wobbleSq = DOTween.Sequence();
			wobbleSq.Insert(0f, giftBoxes[0].transform.DORotate(new Vector3(0f, 0f, 345f), 0.2f));
			wobbleSq.Insert(0.2f, giftBoxes[0].transform.DORotate(new Vector3(0f, 0f, 372f), 0.2f));
			wobbleSq.Insert(0.35f, giftBoxes[0].transform.DORotate(new Vector3(0f, 0f, 355f), 0.15f));
			wobbleSq.Insert(0.5f, giftBoxes[0].transform.DORotate(new Vector3(0f, 0f, 360f), 0.15f));
		});
		yield return new WaitForSeconds (0.2f);
		SoundController.Instance.PlaySound(SoundController.Instance.popup);
		giftBoxes [1].transform.DOLocalMoveY (13f, 0.5f).SetEase (Ease.OutBack).OnComplete (() => {
			Sequence wobbleSq = DOTween.Sequence();
			wobbleSq.Insert(0f, giftBoxes[1].transform.DORotate(new Vector3(0f, 0f, 345f), 0.2f));
			wobbleSq.Insert(0.2f, giftBoxes[1].transform.DORotate(new Vector3(0f, 0f, 372f), 0.2f));
			wobbleSq.Insert(0.35f, giftBoxes[1].transform.DORotate(new Vector3(0f, 0f, 355f), 0.15f));
			wobbleSq.Insert(0.5f, giftBoxes[1].transform.DORotate(new Vector3(0f, 0f, 360f), 0.15f));
		});
		yield return new WaitForSeconds (0.2f);
		SoundController.Instance.PlaySound(SoundController.Instance.popup);
		giftBoxes [2].transform.DOLocalMoveY (13f, 0.5f).SetEase (Ease.OutBack).OnComplete (() => {
			Sequence wobbleSq = DOTween.Sequence();
			wobbleSq.Insert(0f, giftBoxes[2].transform.DORotate(new Vector3(0f, 0f, 345f), 0.2f));
			wobbleSq.Insert(0.2f, giftBoxes[2].transform.DORotate(new Vector3(0f, 0f, 372f), 0.2f));
			wobbleSq.Insert(0.35f, giftBoxes[2].transform.DORotate(new Vector3(0f, 0f, 355f), 0.15f));
			wobbleSq.Insert(0.5f, giftBoxes[2].transform.DORotate(new Vector3(0f, 0f, 360f), 0.15f));
		});
	}

	IEnumerator CoShowButtons () {
		yield return new WaitForSeconds (0.5f);
		// Half a second after a box opens, the ribbon and boxes slide to y 0 over 1 second and the
		// buttons are activated.
		ribbonAndBoxes.transform.DOLocalMoveY (0f, 1f);
		buttons.SetActive (true);
	}

	public void PushBox1(){
		if (boxPushed) {
			return;
		}

		PushBox (0);

		// choosenBoxIndex is set after PushBox, which works from its argument; it is read later,
		// when the reward is collected.
		choosenBoxIndex = 0;
	}

	public void PushBox2(){
		if (boxPushed) {
			return;
		}

		PushBox (1);

		choosenBoxIndex = 1;
	}

	public void PushBox3(){
		if (boxPushed) {
			return;
		}

		PushBox (2);

		choosenBoxIndex = 2;
	}

	void PushBox (int boxNum) {
		if (boxPushed) {
			return;
		}

		boxPushed = true;

		SoundController.Instance.PlaySound(SoundController.Instance.button);

		// Random.Range with ints excludes 3, so each of the three amounts is equally likely.
		int[] rewards = new int[] { 10, 20, 30 };
		rewardCoin = rewards [Random.Range (0, 3)];
		giftCoinLabel [boxNum].text = rewardCoin.ToString ();

		SoundController.Instance.PlaySound(SoundController.Instance.applause);

		// The opened box is swapped for its light, coin image and amount label; the other boxes
		// stay closed.
		giftBoxes [boxNum].SetActive(false);
		backLights[boxNum].SetActive(true);
		coinImages[boxNum].SetActive(true);
		giftCoinLabel [boxNum].gameObject.SetActive (true);

		StartCoroutine (CoShowButtons ());
	}

	public void PushGet () {
		if (btnPushed) {
			return;
		}

		btnPushed = true;

		SoundController.Instance.PlaySound(SoundController.Instance.button);

		ShowFlyingCoin ();
	}

	public void PushDoubleReward () {
		if (btnPushed) {
			return;
		}

		btnPushed = true;

		SoundController.Instance.PlaySound(SoundController.Instance.button);

		// With a rewarded video, success doubles the reward (20 becomes 40), and failure clears
		// btnPushed so either button can be pressed again. Without a video, an interstitial is
		// shown and its callback doubles the reward whatever _clicked holds.
		if (AdManager.IsPossibleToShowVideo () ) {
			AdManager.ShowVideo ("DoubleReward", (success) => {
				if (success) {
					rewardCoin *= 2;
					giftCoinLabel[choosenBoxIndex].text = rewardCoin.ToString();
					ShowFlyingCoin();
				} else {
					btnPushed = false;
				} 
			}, 0);
		} else {
			AdManager.ShowInterstitial("DoubleReward", true, (_clicked) => {
				rewardCoin *= 2;
				giftCoinLabel[choosenBoxIndex].text = rewardCoin.ToString();
				ShowFlyingCoin();
			});
		}
	}

	void ShowFlyingCoin () {
		// The coin total is read here, before the 0.8 second flight, and the reward is added to
		// this copy when the flight ends.
		int tempCoinCount = ReferenceBook.CoinInt;

		Vector3 tempPos = coinImages [choosenBoxIndex].transform.position;

		GameObject _Pang = Instantiate (starPang, tempPos, Quaternion.identity, this.gameObject.transform);
		Destroy (_Pang, 1f);

		float flyingDuration = 0.8f;

		GameObject _flyingCoin = Instantiate (flyingCoin, tempPos, Quaternion.identity, this.gameObject.transform);
		_flyingCoin.transform.localScale = Vector3.zero;

		Sequence coinSq = DOTween.Sequence();
		coinSq.Insert(0, _flyingCoin.transform.DOLocalMove(coinIcon.transform.localPosition, flyingDuration)
		             .OnStart( () => {
			SoundController.Instance.PlaySound(SoundController.Instance.bonusCoin);
		}));

		// While it moves, the coin grows to 90 during the first 0.4 seconds and shrinks to 30
		// during the next 0.4.
		coinSq.Insert(0, _flyingCoin.transform.DOScale(Vector3.one * 90f, flyingDuration * 0.5f));
		coinSq.Insert(flyingDuration * 0.5f, _flyingCoin.transform.DOScale(Vector3.one * 30f, flyingDuration * 0.5f));

		coinSq.OnComplete(()=>{
			SoundController.Instance.PlaySound(SoundController.Instance.coinGetting);

			tempCoinCount += rewardCoin;
			coinText.text = tempCoinCount.ToString();
			PlayerPrefs.SetInt(ReferenceBook.COIN, tempCoinCount);

			coinTwinkle.SetActive(true);
			ParticleSystem twinkle = coinTwinkle.GetComponentInChildren<ParticleSystem>();
			twinkle.Play ();

			Destroy(_flyingCoin);
			// The first GameEndPopupHandler found in the scene gets SetAvocadoOriginPos before
			// this popup deactivates 1.5 seconds later.
			FindObjectOfType<GameEndPopupHandler>().SetAvocadoOriginPos();
			StartCoroutine(TurnOffThisPopup());
		});
		coinSq.Play();
	}

	IEnumerator TurnOffThisPopup () {
		yield return new WaitForSeconds (1.5f);
		this.gameObject.SetActive (false);
	}
}
