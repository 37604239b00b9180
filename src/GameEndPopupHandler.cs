using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Game end popup. On a win it shows the ending avocado and flowers and opens one extra popup: the
/// level reward on a first win of a reward level, else the random seed slot machine.
/// </summary>
public class GameEndPopupHandler : MonoBehaviour {
	public GameObject endingAvocado;
	public GameObject flowerShower;
	public GameObject levelRewardPopup;
	public GameObject randomSeedPopup;

	// How far the avocado moves left while the level reward popup is open.
	const float AVOCADO_ASIDE_X = -700f;

	Vector3 avocadoOriginPos;

	void Awake () {
		avocadoOriginPos = endingAvocado.transform.localPosition;
	}

	void OnEnable () {
		if (!GameplayUIManager.isWin) {
			endingAvocado.SetActive (false);
			flowerShower.SetActive (false);
			levelRewardPopup.SetActive (false);
			randomSeedPopup.SetActive (false);
			return;
		}

		endingAvocado.SetActive (true);
		flowerShower.SetActive (true);

		if (GameplayUIManager.isFirstWin && ReferenceBook.rewardLevels.Contains (GameManager.levelLoaded)) {
			endingAvocado.transform.DOLocalMoveX (avocadoOriginPos.x + AVOCADO_ASIDE_X, 0.5f).SetEase (Ease.OutBack);
			levelRewardPopup.SetActive (true);
		} else if (Director.currentFreeType == Director.FREE_TRY_TYPE.NONE && IsRandomSeedTime ()) {
			randomSeedPopup.SetActive (true);
		}
	}

	/// <summary>
	/// The end time is written with DateTime.ToString by RandomSeedPopupHandler.PlayNextLevel, so
	/// it is parsed with the same culture.
	/// </summary>
	bool IsRandomSeedTime () {
		string endTime = PlayerPrefs.GetString (ReferenceBook.RANDOM_SEED_ENDTIME);
		return endTime == string.Empty || DateTime.Parse (endTime) < DateTime.Now;
	}

	public void SetAvocadoOriginPos () {
		endingAvocado.transform.DOLocalMove (avocadoOriginPos, 0.5f).SetEase (Ease.OutBack);
	}
}
