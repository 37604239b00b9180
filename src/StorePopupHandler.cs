/*
 * Store popup that buys coin packs and ad removal through the in-app purchase service and restores
 * earlier purchases. Init runs on Awake and again after each success. It mirrors the wallet's
 * ad-free count into PlayerPrefs, rearranges the tiles when ad-free, repositions the popup, hides
 * the restore button and refreshes the coin label. Coin purchases and restores show the loading
 * panel, and their callbacks hide it whatever the result.
 */
using UnityEngine;
using System;
using PriveLio;

public class StorePopupHandler : MonoBehaviour
{	
	public GameObject adFreeObj;
	public GameObject coin35Obj;
	public GameObject coin190Obj;
	public UILabel coinText;
	public GameObject loadingPanel;
	public GameObject restoreBtn;

	/// <summary>
	/// Indexed by the numeric value of StoreItem.ITEM_TYPE, so the entry order must match the enum
	/// order; COIN_190 is 2 and picks the third entry.
	/// </summary>
	string[] storeItemID_Android = new string[]{"com.privelio.go.wheresmyavocadodrawlines.iap.adfree",
												"com.privelio.go.wheresmyavocadodrawlines.iap.35coins",
						   						"com.privelio.go.wheresmyavocadodrawlines.iap.190coins",
						   						"com.privelio.go.wheresmyavocadodrawlines.iap.385coins",
						   						"com.privelio.go.wheresmyavocadodrawlines.iap.810coins",
						   						"com.privelio.go.wheresmyavocadodrawlines.iap.2065coins"};
						   
	string[] storeItemID_ios = new string[]{"com.privelio.ap.wheresmyavocadodrawlines.iap.adfree",
											"com.privelio.ap.wheresmyavocadodrawlines.iap.35coins",
						   					"com.privelio.ap.wheresmyavocadodrawlines.iap.190coins",
						   					"com.privelio.ap.wheresmyavocadodrawlines.iap.385coins",
						   					"com.privelio.ap.wheresmyavocadodrawlines.iap.810coins",
						   					"com.privelio.ap.wheresmyavocadodrawlines.iap.2065coins"};

	string[] storeItem_Id = new string[]{"adfree", "coin35", "coin190", "coin385", "coin810", "coin2065"};

	string[] storeItem_Name = new string[]{"Remove Ads", "35 Coins", "190 Coins", "385 Coins", "810 Coins", "2065 Coins"};
	
	string[] storeItem_Description = new string[]{"You can remove the Ad!", "Buy 35 Coins!",
												  "Buy 190 Coins!", "Buy 385 Coins!",
												   "Buy 810 Coins!", "Buy 2065 Coins!"};
	
	string[] storeItem_Price = new string[]{"1.99", "0.99", "4.99", "9.99", "19.99", "49.99"};

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		// The wallet count is written before isAdFree is read, and PlayerPrefs.Save commits it at
		// once.
		PlayerPrefs.SetInt(ReferenceBook.AD_FREE, PriveLio.Wallet.GetItemCount("adfree"));
		PlayerPrefs.Save();

		Debug.Log(" _____________ StorePopupHandler.Init:  PriveLio.Wallet.GetItemCount(adfree) :: " + PriveLio.Wallet.GetItemCount("adfree"));
		if (ReferenceBook.isAdFree)
		{
			adFreeObj.SetActive(false);
			// With the ad-free tile hidden, the two coin tiles move to fill its place.
			coin35Obj.transform.SetLocalPositionX(-1360f);
			coin190Obj.transform.SetLocalPositionX(437f);
		}
		gameObject.transform.SetLocalPositionX(422f);
		restoreBtn.SetActive(false);

        coinText.text = ReferenceBook.CoinString;
	}
	
	public void BuyCoins(StoreItem item)
	{
		WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.button, true, 1f);

		loadingPanel.SetActive(true);

		string storeID = storeItemID_Android[(int)item.myType];

		// Coins are recorded only inside the success callback, after the purchase service reports
		// success; a failure just closes the loading panel.
		PriveLio.Store.UncleBill.AskForBuy(storeID, true, (bool success) =>	{
			if (success)
			{
				PriveLio.Context.AdManager.Stop();

				WellaZo.SoundController.Instance.PlaySound (WellaZo.SoundController.Instance.coinGetting, true, 1f);
				ReferenceBook.UpdateCoinRecord (item.coinQuantity, false);

				BuyLog(item.myType.ToString());
				
				Init ();
			}

			if (loadingPanel.activeSelf)
			{
				loadingPanel.SetActive(false);
			}
    	});

		WellaZo.SoundController.Instance.PlaySound (WellaZo.SoundController.Instance.coinGetting, true, 1f);
	}

    public void BuyAdsFree()
	{
		WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.button, true, 1f);

		Debug.Log(" _____________BuyAdsFree: PriveLio.Wallet.GetItemCount(adfree) :: " + PriveLio.Wallet.GetItemCount("adfree"));
		// An owned ad-free item ends the request before any purchase call, so repeat taps do
		// nothing.
		if (PriveLio.Wallet.GetItemCount("adfree") > 0)
		{
			return;
		}

		string storeID = storeItemID_Android[0];

		PriveLio.Store.UncleBill.AskForBuy(storeID, false, (bool success) =>
		{ 
			if(success)
			{
				Debug.Log(" _____________ BuyAdsFree: Success");
				PriveLio.Context.AdManager.Stop();

				// On success, ownership is recorded both in the saved wallet and as flag 1 in
				// PlayerPrefs before Init redraws.
				PriveLio.Wallet.Gain("adfree", 1, null);
				PriveLio.Wallet.Save();

				PlayerPrefs.SetInt(ReferenceBook.AD_FREE, 1);
				PlayerPrefs.Save();

				Init();
			}

			if (loadingPanel.activeSelf)
			{
				loadingPanel.SetActive(false);
			}
		});
	}

	public void RestoreBtn()
	{
		WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.button, true, 1f);

		loadingPanel.SetActive(true);

		// On success, the restored wallet count replaces the stored ad-free value, and on failure
		// that value stays; either way the panel closes and Init redraws.
		StoreService.ProcessRestoreAllPurchases((bool success) => {
			if (success)
			{
				Debug.Log(" _____________ SUCCESS :: " + PriveLio.Wallet.GetItemCount("adfree"));
				PlayerPrefs.SetInt(ReferenceBook.AD_FREE, PriveLio.Wallet.GetItemCount("adfree"));
				PlayerPrefs.Save();
			}
			else
			{
				Debug.Log(" _____________ FAIL :: " + PriveLio.Wallet.GetItemCount("adfree"));
			}

			loadingPanel.SetActive(false);
			
			Init();
		});
	}

	/// <summary>
	/// Logs a purchase with the whole days since the stored "lastPlayed" date. Without the
	/// "installed" key, the reference is the current time, so Days is 0. DateTime.Parse throws on
	/// text it cannot parse.
	/// </summary>
	void BuyLog(string name)
	{
		DateTime lastDay = DateTime.UtcNow;
		
		if (PlayerPrefs.HasKey ("installed")) {
			lastDay = DateTime.Parse(PlayerPrefs.GetString ("lastPlayed"));
		} 
		
		TimeSpan when = DateTime.Now - lastDay;
		
		DWATTHelper.logEvent("BuyItemDay", name, when.Days);
		
	}
}
