/*
 * Shows one day's coins, and on claim credits them, saves the claim time and day index to
 * PlayerPrefs and hides itself; ShowPopup must run first, because PushGetBtn pays for the day it
 * stored.
 */
using System;
using UnityEngine;
using WellaZo;

/// <summary>
/// Daily reward popup for days 0 to 6; claiming adds that day's coins and records the claim.
/// </summary>
public class DailyRewardPopupHandler : MonoBehaviour
{
	public UILabel dayText;
	public UILabel coinText;

	public int[] dailyCoins = { 10, 20, 30, 40, 50, 70, 100 };

	int dayNum;

	public void ShowPopup(int dayNum)
	{
		this.dayNum = dayNum;

		// dayNum counts from 0, so day 0 reads "Day 1" with 10 coins and day 6 reads "Day 7" with
		// 100.
		dayText.text = "Day " + (dayNum + 1);
		coinText.text = dailyCoins[dayNum].ToString();

		SoundController.Instance.PlaySound(SoundController.Instance.popup);
	}

	public void PushGetBtn()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.coinGetting);

		ReferenceBook.UpdateCoinRecord(dailyCoins[dayNum]);
		PlayerPrefs.SetString(ReferenceBook.LAST_DAILY_REWARD_TIME, DateTime.Now.ToString());
		PlayerPrefs.SetInt(ReferenceBook.LAST_DAILY_REWARD_NUM, dayNum);
		PlayerPrefs.Save();

		gameObject.SetActive(false);
	}
}
