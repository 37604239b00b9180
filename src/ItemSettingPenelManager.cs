/*
 * Lets the player browse, buy and equip line, character and background items. Ownership is kept as
 * bool arrays through PlayerPrefsX, and the equipped index of each kind is kept in PlayerPrefs.
 * Activate opens the panel on a tab, and SelectTab lights that tab and its selector while
 * SetSelectScreen shows the equipped item and sets showingItemNum. The arrow buttons then move
 * showingItemNum through the active list and choose one of the using, use or buy buttons, and the
 * buy and use handlers save according to whichever selector is active. The background tab previews
 * music on audioPlayer after stopping the main track, and the other tabs and Close resume the main
 * track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WellaZo;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ItemSettingPenelManager : MonoBehaviour {
	public GameObject movePanel;
	public UILabel coinText;

	public UI2DSprite[] tabs;
	public GameObject[] selectors;
	
	public UISprite[] itemImages;

	public GameObject usingBtn;
	public GameObject useBtn;
	public GameObject buyBtn;
	public UILabel itemPriceText;

	public GameObject loadingPanel;

	public GameObject selectBasicPart;

	public UILabel itemNameLabel;

	public GameObject bonusSeedBadge;

	[Header("BGM 오디오 플레이")]
	public AudioSource audioPlayer;
	public AudioClip[] BGMplayList;

	int coins;
	/// <summary>
	/// Position of the item on screen: an index into lineItems or bgItems on those tabs, but into
	/// saleCharacterList on the character tab. SetSelectScreen resets it whenever a tab is
	/// selected, and PushArrowBtn wraps it.
	/// </summary>
	int showingItemNum;
	
	/// <summary>
	/// Ownership flags, loaded once in Awake and indexed by item index (characters by item_num);
	/// purchases set a flag here and save the whole array back.
	/// </summary>
	bool[] havingLineList;
	bool[] havingCharacterList;
	bool[] havingBGList;

	/// <summary>
	/// Characters with item_isOnSale, kept in characterItems order; only these can be reached with
	/// the character arrows.
	/// </summary>
	List<Item> saleCharacterList = new List<Item>();

	void Awake () {
		// A missing array comes back all false at the given length (50 lines, 100 characters, 50
		// backgrounds), so any item index used with these arrays must stay below that length.
		havingLineList = PlayerPrefsX.GetBoolArray (ReferenceBook.HAVING_LINES, false, 50);
		
		havingCharacterList = PlayerPrefsX.GetBoolArray (ReferenceBook.HAVING_CHARACTERS, false, 100);
		havingBGList = PlayerPrefsX.GetBoolArray (ReferenceBook.HAVING_BG, false, 50);

		// Item 0 of every kind counts as owned; if any one of the three flags is off, all three
		// are set and all three arrays are saved.
		if (!havingLineList [0] || !havingCharacterList [0] || !havingBGList [0]) {
			havingLineList [0] = true;
			havingCharacterList [0] = true;
			havingBGList [0] = true;
				
			PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_LINES, havingLineList);
			PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_CHARACTERS, havingCharacterList);
			PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_BG, havingBGList);
		}

		// Clearing the NGUI button's tween target keeps its hover and press tinting from
		// overriding the tab colors that SelectTab sets.
		foreach (UI2DSprite _sprite in tabs) {
			_sprite.gameObject.GetComponent<UIButton> ().tweenTarget = null;
		}

		foreach (Item item in ReferenceBook.characterItems) {
			if(item.item_isOnSale)
				saleCharacterList.Add(item);
		}
	}

	/// <summary>
	/// The coin label is refreshed from ReferenceBook on every open, and the tab is set up before
	/// the slide-in starts.
	/// </summary>
	public void Activate(int selectTabNum){
		coins = ReferenceBook.CoinInt;
		coinText.text = ReferenceBook.CoinString;

		SelectTab (selectTabNum);

		Show ();
	}

	void Show () {
		// Starts far above and eases to y 0 over 0.7 seconds, overshooting slightly with OutBack.
		movePanel.transform.localPosition = new Vector3(0f, 6000f, 0f);
		movePanel.transform.DOMoveY(0f, 0.7f).SetEase(Ease.OutBack);
	}

	public void Close () {
		SoundController.Instance.PlaySound(SoundController.Instance.button);
		SoundController.Instance.PlaySound(SoundController.Instance.popup);

		// A stopped main track means a background preview replaced it, so the main music is
		// resumed and the preview is stopped before the panel leaves.
		if (SoundController.Instance._musicState == SoundController.PlayingState.Stopped) {
			SoundController.Instance.PlayMainSceneMusic (true);
			audioPlayer.Stop ();
		}

		// The panel is deactivated only after the 0.4 second slide-out completes.
		movePanel.transform.DOLocalMoveY(6000f, 0.4f).SetEase(Ease.OutBack).OnComplete(()=>{
			this.gameObject.SetActive(false);
		});
	}

	public void SelectLineTab(){
		SelectTab (0);
		audioPlayer.Stop ();
	}

	public void SelectCharacterTab(){
		SelectTab (1);
		audioPlayer.Stop ();
	}

	/// <summary>
	/// Unlike the other tabs, this leaves audioPlayer running, because SetSelectScreen immediately
	/// plays the preview for the equipped background.
	/// </summary>
	public void SelectBGTab(){
		SelectTab (2);
	}

	public void SelectStoreTab(){
		SelectTab (3);
		audioPlayer.Stop ();
	}

	/// <summary>
	/// Tabs and selectors are parallel arrays, and the active selector is the state the arrow, buy
	/// and use handlers read to know the current tab. SetSelectScreen runs only for the matching
	/// index, so a number outside the tabs leaves every tab dimmed and the item view unchanged.
	/// </summary>
	void SelectTab(int _tabNum){
		for (int tab = 0; tab < tabs.Length; tab++) {
			if(_tabNum == tab){
				// The selected tab gets its own tint and is 85 units tall against 71 for the rest,
				// so it stands out.
				tabs [tab].color = new Color32(0xAE, 0XBB, 0x00, 0xff);
				tabs [tab].SetDimensions (200, 85);
				selectors[tab].SetActive(true);

				SetSelectScreen (_tabNum);
			} else {
				tabs [tab].color = new Color32(0XED, 0XE5, 0X2F, 0xff);
				tabs [tab].SetDimensions (200, 71);
				selectors[tab].SetActive(false);
			}
		}

		// Tab 3 is the store: the item preview part and all three action buttons are hidden.
		if (_tabNum == 3) {
			selectBasicPart.SetActive (false);
			usingBtn.SetActive (false);
			useBtn.SetActive (false);
			buyBtn.SetActive (false);
		} else {
			selectBasicPart.SetActive (true);
		}
	}

	/// <summary>
	/// Shows the item equipped on this tab and syncs showingItemNum to it, so the first arrow press
	/// steps from that item.
	/// </summary>
	void SetSelectScreen(int _tabNum){
		SoundController.Instance.PlaySound(SoundController.Instance.tick);

		bonusSeedBadge.SetActive (false);

		switch (_tabNum) {
		case 0:
			int currentNum = PlayerPrefs.GetInt(ReferenceBook.USING_LINE, 0);
			// For lines and backgrounds, the saved index is used directly as the browsing
			// position.
			showingItemNum = currentNum;
			itemImages[0].spriteName = ReferenceBook.lineItems[currentNum].item_name;
			itemNameLabel.text = ReferenceBook.lineItems [currentNum].item_showing_name;

			break;
		case 1:
			int current = PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0);
			// A saved character that is not on sale falls back to item 0. The saved value is a
			// characterItems index; browsing starts from its position in saleCharacterList.
			if (ReferenceBook.characterItems [current].item_isOnSale) {
				// IndexOf gives the position within the sale list; for example, characterItems 5
				// being the third on-sale item gives 2.
				showingItemNum = saleCharacterList.IndexOf(ReferenceBook.characterItems [current]);
				itemImages[1].spriteName = ReferenceBook.characterItems[current].item_name + "idle";
				itemNameLabel.text = ReferenceBook.characterItems [current].item_showing_name;

				// Seed levels other than BASIC show the bonus badge.
				if(ReferenceBook.characterItems [current].seed_level != SEED_LEVEL.BASIC){
					bonusSeedBadge.SetActive (true);
				} else {
					bonusSeedBadge.SetActive (false);
				}
			} else {
				showingItemNum = 0;
				itemImages[1].spriteName = ReferenceBook.characterItems[0].item_name + "idle";
				itemNameLabel.text = ReferenceBook.characterItems [0].item_showing_name;
			}

			break;
		case 2:
			int currentBG = PlayerPrefs.GetInt(ReferenceBook.USING_BG, 0);
			showingItemNum = currentBG;
			// Playing the preview stops the main track, and Close and the other tabs check for
			// that stopped state to resume it.
			PlayBGM (showingItemNum);
			itemImages[2].spriteName = ReferenceBook.bgItems[currentBG].item_name;
			itemNameLabel.text = ReferenceBook.bgItems [currentBG].item_showing_name;

			break;
		default :
			break;
		}

		// The item first shown is the saved one, so on item tabs usingBtn is lit and the use and
		// buy buttons are hidden.
		if (_tabNum == 3) {
			usingBtn.SetActive (false);
			
		} else {
			usingBtn.SetActive (true);
		}

		useBtn.SetActive (false);
		buyBtn.SetActive (false);

		// On every tab except backgrounds, the main music is resumed if a preview had stopped it;
		// otherwise only the preview player is silenced.
		if (_tabNum != 2) {
			if (SoundController.Instance._musicState == SoundController.PlayingState.Stopped) {
				SoundController.Instance.PlayMainSceneMusic (true);
			} else {
				audioPlayer.Stop ();
			}
		}
	}

	public void PushNextButton(){
		PushArrowBtn (true);
	}

	public void PushBeforeButton(){
		PushArrowBtn (false);
	}

	/// <summary>
	/// The active selector decides which list is browsed, checked in line, character, background
	/// order; with the store selector active, only the tick sound plays and the badge is hidden.
	/// </summary>
	void PushArrowBtn(bool isNext){
		SoundController.Instance.PlaySound(SoundController.Instance.tick);
		bonusSeedBadge.SetActive (false);

		if (selectors [0].gameObject.activeSelf) {
			// Arrows wrap around: with 5 lines, next from 4 gives 0, and before from 0 gives 4.
			if (isNext) {
				Debug.Log(" ReferenceBook.lineItems.Count -1 : "+(ReferenceBook.lineItems.Count -1));
				if (showingItemNum == ReferenceBook.lineItems.Count -1) {
					showingItemNum = 0;
				} else {
					showingItemNum++;
				}
			} else {
				if (showingItemNum == 0) {
					showingItemNum = ReferenceBook.lineItems.Count -1;
				} else {
					showingItemNum--;
				}
			}

			itemImages[0].spriteName = ReferenceBook.lineItems[showingItemNum].item_name;
			itemNameLabel.text = ReferenceBook.lineItems [showingItemNum].item_showing_name;

			// One of three buttons is then shown: using for the saved item, use for an owned one,
			// and buy with its price otherwise.
			if(showingItemNum == PlayerPrefs.GetInt(ReferenceBook.USING_LINE, 0)){
				usingBtn.SetActive(true);
				useBtn.SetActive(false);
				buyBtn.SetActive(false);
			} else {
				// Reading with length 0 gives an empty array when nothing is stored, and a default
				// with only item 0 owned is then saved; the ownership test below still reads the
				// in-memory array from Awake.
				if(PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_LINES, false, 0).Length == 0){
					PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_LINES, GetDefaultArray(50));
				}

				if(havingLineList[showingItemNum]){
					useBtn.SetActive(true);
					usingBtn.SetActive(false);
					buyBtn.SetActive(false);
				} else {
					useBtn.SetActive(false);
					usingBtn.SetActive(false);
					buyBtn.SetActive(true);
					// PushBuyButton parses this text as the price, so while buy is visible it must
					// hold the price of the item on screen.
					itemPriceText.text = ReferenceBook.lineItems[showingItemNum].item_price.ToString();
				}
			}
		} else if (selectors [1].gameObject.activeSelf) {
			if (isNext) {
				if (showingItemNum == saleCharacterList.Count - 1) {
					showingItemNum = 0;
				} else {
					showingItemNum++;
				}
			} else {
				if (showingItemNum == 0) {
					showingItemNum = saleCharacterList.Count - 1 ;
				} else {
					showingItemNum--;
				}
			}

			itemImages[1].spriteName = saleCharacterList[showingItemNum].item_name + "idle";
			// MakePixelPerfect sets the sprite to its native size, and the scale of 10 is applied
			// after it.
			itemImages[1].MakePixelPerfect();
			itemImages[1].gameObject.transform.localScale = Vector3.one * 10;
			itemNameLabel.text = saleCharacterList[showingItemNum].item_showing_name;

			// The badge test looks the item up in characterItems by its item_num, not through the
			// sale-list entry itself.
			Item item = ReferenceBook.characterItems [saleCharacterList [showingItemNum].item_num];

			if(item.seed_level != SEED_LEVEL.BASIC){
				bonusSeedBadge.SetActive (true);
			} else {
				bonusSeedBadge.SetActive (false);
			}

			// The saved USING_CHARACTER value is a characterItems index, like item_num.
			if(saleCharacterList[showingItemNum].item_num == PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0)){
				usingBtn.SetActive(true);
				useBtn.SetActive(false);
				buyBtn.SetActive(false);
			} else {
				if(PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 0).Length == 0){
					PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_CHARACTERS, GetDefaultArray(100));
				}

				// Character ownership is indexed by item_num, not by the sale-list position.
				if(havingCharacterList[saleCharacterList[showingItemNum].item_num]){
					useBtn.SetActive(true);
					usingBtn.SetActive(false);
					buyBtn.SetActive(false);
				} else {
					useBtn.SetActive(false);
					buyBtn.SetActive(true);
					usingBtn.SetActive(false);
					itemPriceText.text = saleCharacterList[showingItemNum].item_price.ToString();
				}
			}
		} else if (selectors [2].gameObject.activeSelf) {
			if (isNext) {
				if (showingItemNum == ReferenceBook.bgItems.Count - 1) {
					showingItemNum = 0;
				} else {
					showingItemNum++;
				}
			} else {
				if (showingItemNum == 0) {
					showingItemNum = ReferenceBook.bgItems.Count - 1 ;
				} else {
					showingItemNum--;
				}
			}

			// BGMplayList shares indexes with bgItems, so each background's preview track sits at
			// that background's index.
			PlayBGM (showingItemNum);
			itemImages[2].spriteName = ReferenceBook.bgItems [showingItemNum].item_name;
			itemNameLabel.text = ReferenceBook.bgItems [showingItemNum].item_showing_name;

			if(showingItemNum == PlayerPrefs.GetInt(ReferenceBook.USING_BG, 0)){
				usingBtn.SetActive(true);
				useBtn.SetActive(false);
				buyBtn.SetActive(false);
			} else {
				if(PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_BG, false, 0).Length == 0){
					PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_BG, GetDefaultArray(50));
				}

				if(havingBGList[showingItemNum]){
					useBtn.SetActive(true);
					usingBtn.SetActive(false);
					buyBtn.SetActive(false);
				} else {
					useBtn.SetActive(false);
					usingBtn.SetActive(false);
					buyBtn.SetActive(true);
					itemPriceText.text = ReferenceBook.bgItems[showingItemNum].item_price.ToString();
				}
			}
		} else {

		}
	}

	/// <summary>
	/// Spends coins on the item on screen, which becomes owned and equipped in the same step.
	/// </summary>
	public void PushBuyButton(){
		int currentCoin = ReferenceBook.CoinInt;
		// The price comes from the label that was set when the buy button was shown.
		int itemPrice = int.Parse(itemPriceText.text);

		SoundController.Instance.PlaySound(SoundController.Instance.button);

		// With 120 coins and a price of 100, the purchase goes ahead and 20 is stored; with 80
		// coins, the not-enough-coin popup opens and nothing is saved.
		if (currentCoin < itemPrice) {
			NotEnoughCoinPopupHandler.Instance.TurnOn();
		} else {
			// The loading panel shows for half a second and is then hidden by TurnOffLoadingPanel.
			loadingPanel.SetActive(true);
			Invoke("TurnOffLoadingPanel", 0.5f);

			coinText.text = (currentCoin - itemPrice).ToString();
			PlayerPrefs.SetInt(ReferenceBook.COIN, currentCoin - itemPrice);
			SoundController.Instance.PlaySound (SoundController.Instance.coinGetting);

			if(selectors[0].activeSelf) {
				havingLineList[showingItemNum] = true;
				PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_LINES, havingLineList);
				PlayerPrefs.SetInt(ReferenceBook.USING_LINE, showingItemNum);
				DWATTHelper.logEvent("BuyingLine", showingItemNum);
			} else if(selectors[1].activeSelf){
				// item_num maps the sale-list position to the characterItems index, as when browsing.
				havingCharacterList[saleCharacterList[showingItemNum].item_num] = true;
				PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_CHARACTERS, havingCharacterList);
				PlayerPrefs.SetInt(ReferenceBook.USING_CHARACTER, saleCharacterList[showingItemNum].item_num);
				// The logged number is the sale-list position, while the saved one is item_num.
				DWATTHelper.logEvent("BuyingCh", showingItemNum);
			} else {
				havingBGList[showingItemNum] = true;
				PlayerPrefsX.SetBoolArray (ReferenceBook.HAVING_BG, havingBGList);
				PlayerPrefs.SetInt(ReferenceBook.USING_BG, showingItemNum);
				DWATTHelper.logEvent("BuyingBG", showingItemNum);
			}

			buyBtn.SetActive(false);
			useBtn.SetActive(false);
			usingBtn.SetActive(true);
		}
	}

	void TurnOffLoadingPanel(){
		loadingPanel.SetActive(false);
	}

	/// <summary>
	/// Equips an owned item by saving its index; for characters the saved value is item_num, which
	/// is what PushArrowBtn compares against.
	/// </summary>
	public void PushUseButton(){
		SoundController.Instance.PlaySound(SoundController.Instance.button);

		if (selectors [0].activeSelf) {
			PlayerPrefs.SetInt(ReferenceBook.USING_LINE, showingItemNum);
		} else if(selectors[1].activeSelf){
			PlayerPrefs.SetInt(ReferenceBook.USING_CHARACTER, saleCharacterList[showingItemNum].item_num);
		} else {
			PlayerPrefs.SetInt(ReferenceBook.USING_BG, showingItemNum);
		}

		useBtn.SetActive(false);
		usingBtn.SetActive(true);
	}

	/// <summary>
	/// Creates an ownership array of the given length with only the default item 0 owned.
	/// </summary>
	bool[] GetDefaultArray( int length){
		bool[] _arr = new bool[length];

		for (int i = 0; i < _arr.Length; i++) {
			if(i == 0){
				_arr[i] = true;
			} else {
				_arr[i] = false;
			}
		}

		return _arr;
	}

	public void ClickBlocking(){
	}
	
	void PlayBGM(int bgNum){
		// With music off, no preview plays and the main track is left as it is.
		if (SoundController.Instance.IsMusicOff ())
			return;
		
		//배경 음악 중단
		if (SoundController.Instance._musicState != SoundController.PlayingState.Stopped) {
			// The main track is stopped only if it is not already stopped; the preview then plays
			// on its own AudioSource.
			SoundController.Instance.StopMusic();
		}
		
		FadeInVolume ();
		
		audioPlayer.clip = BGMplayList [bgNum];
		audioPlayer.Play ();
	}
	
	public void FadeInVolume(){
		if (SoundController.Instance.IsMusicOff ())
			return;
		
		StartCoroutine (FadeIn ());
	}
	
	/// <summary>
	/// Raises the global AudioListener volume from 0 to full over 1 second, which affects every
	/// sound, not only the preview.
	/// </summary>
	IEnumerator FadeIn(){
		float elapsedTime = 0f;
		float originVolume = 1f;
		float currentVolume = originVolume;
		
		while (elapsedTime < 1f) {
			elapsedTime += Time.deltaTime;
			// Lerp clamps its t value, so the last frame, where elapsedTime can pass 1, still ends
			// at volume 1; at 0.5 seconds the volume is 0.5.
			AudioListener.volume = Mathf.Lerp (0f, currentVolume, (elapsedTime) /1f);
			yield return null;
		}
	}
}
