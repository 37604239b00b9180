/*
 * Sets up one character tile in the collection UI from its index and handles that tile's buy and
 * use buttons. Init turns on exactly one of four buttons: using when the index equals
 * USING_CHARACTER, otherwise use if owned, buy if on sale and not owned, and blank with a
 * placeholder face in the remaining case. BuySeed checks the coins, takes the price, marks the
 * character as owned, then calls UseSeed, which stores the choice and asks the parent
 * CollectionPopupHandler to redraw from the current page.
 */
using UnityEngine;
using WellaZo;

public class SeedCollectionItem : MonoBehaviour
{
	public UILabel seedNameText;

	public UISprite seedFace;

	public GameObject useBtn;
	public GameObject usingBtn;
	public GameObject buyBtn;
	public GameObject blankBtn;

	public UILabel seedPrice;

	[HideInInspector]
	public bool isOnSale;

	[HideInInspector]
	public int myNum;

	public void Init(int avocadoNum)
	{
		// Init must run before BuySeed or UseSeed, because both rely on myNum set here.
		isOnSale = ReferenceBook.characterItems[avocadoNum].item_isOnSale;
		myNum = avocadoNum;

		bool[] havingChars = PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 100);

		// A missing USING_CHARACTER key reads as 0, so character 0 shows as in use by default.
		bool isUsingChar = (PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0) == avocadoNum);
		// 현재 사용하는 모자인 경우
		if (isUsingChar)
		{
			// This branch does not look at ownership or sale state; being the current character is
			// enough.
			seedFace.spriteName = ReferenceBook.characterItems[myNum].item_name + "idle";
			useBtn.SetActive(false);
			usingBtn.SetActive(true);
			buyBtn.SetActive(false);
			blankBtn.SetActive(false);
		}
			// 사용 중인 모자는 아닌 경우
		else if (isOnSale)
		{
			// 판매 기간 중이면

			seedFace.spriteName = ReferenceBook.characterItems[myNum].item_name + "idle";

			// 가지고 있으면
			if (havingChars[avocadoNum])
			{
				useBtn.SetActive(true);
				usingBtn.SetActive(false);
				buyBtn.SetActive(false);
				blankBtn.SetActive(false);
			}
			else
			{
				useBtn.SetActive(false);
				usingBtn.SetActive(false);
				buyBtn.SetActive(true);
				// The price label is written only in this branch, so other states leave whatever
				// text it had.
				seedPrice.text = ReferenceBook.characterItems[avocadoNum].item_price.ToString();
				blankBtn.SetActive(false);
			}
		}
		else
		{
			if (havingChars[avocadoNum])        // avocadoNum을 이미 가지고 있는 경우
			{
				seedFace.spriteName = ReferenceBook.characterItems[myNum].item_name + "idle";
				useBtn.SetActive(true);
				usingBtn.SetActive(false);
				buyBtn.SetActive(false);
				blankBtn.SetActive(false);
			}
			else    // 판매기간 아닌데 가지고 있지 않은 씨앗들
			{
				// Unowned characters that are not on sale show the "seed_blank" face instead of
				// their own.
				seedFace.spriteName = "seed_blank";
				useBtn.SetActive(false);
				usingBtn.SetActive(false);
				buyBtn.SetActive(false);
				blankBtn.SetActive(true);
			}
		}

		seedNameText.text = ReferenceBook.characterItems[avocadoNum].item_showing_name;
		// localScale is set right after MakePixelPerfect, so the fixed 5x scale overrides any
		// scale that call set.
		seedFace.MakePixelPerfect();
		seedFace.transform.localScale = Vector3.one * 5f;
	}

	public void BuySeed()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.button);
		// The test is strictly less-than, so coins equal to the price are enough; 50 coins buys a
		// 50-coin character and leaves 0.
		if (ReferenceBook.CoinInt < ReferenceBook.characterItems[myNum].item_price)
		{
            // 코인이 부족한 팝업 소환

            NotEnoughCoinPopupHandler.Instance.TurnOn();
			return;
		}

        // -코인 처리, 성공사운드
        ReferenceBook.UpdateCoinRecord(ReferenceBook.characterItems[myNum].item_price, true);
		SoundController.Instance.PlaySound(SoundController.Instance.coinGetting);

        // 획득씨앗 배열에 추가
        bool[] tempBool = PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 100);
		// Same read-modify-write on the 100-slot array as ReferenceBook.UpdateHavingSeedRecord.
		tempBool[myNum] = true;
		PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_CHARACTERS, tempBool);
		PlayerPrefs.Save();

		GARLATORHelper.logEvent("BuyingSeed", myNum);

        // Passing true keeps UseSeed from playing the button sound a second time after the coin
        // sound.
        UseSeed(true);
	}

	// CollectionPopupHandler로 전달하기
	public void UseSeed(bool fromBuyBtn = false)
	{
		if (!fromBuyBtn)
			SoundController.Instance.PlaySound(SoundController.Instance.button);
		
        PlayerPrefs.SetInt(ReferenceBook.USING_CHARACTER, myNum);
		// GetComponentInParent also checks this object itself, and returns null if no ancestor has
		// the component.
		CollectionPopupHandler selfPage = gameObject.GetComponentInParent<CollectionPopupHandler>();
		// Passes the handler's current page point multiplied by ITEMS_PER_PAGE back to the handler
		// that owns this tile.
		selfPage.SetCollector(selfPage.currentCollecterPoint * CollectionPopupHandler.ITEMS_PER_PAGE);

    }
}
