/*
 * Hosts the popup that holds the growing and collection tabs. It slides the popup in on Init and
 * out on Close, and refreshes the coin label every frame. Awake stores the instance as a
 * singleton, so GrowingPopupHandler can reach UpdateCoin to apply coin amounts. Closing also ends
 * the free-pot intro and may hand off to the daily popup.
 */
using UnityEngine;
using WellaZo;
using DG.Tweening;

public class GrowingPopupParentHandler : MonoBehaviour
{
    public GameObject movePart;
    public UIButton darkShield;
    public UILabel coinText;

    [Header("그로잉탭 & 콜랙쎤탭")]
    public GrowingPopupHandler growingPopup;
    public CollectionPopupHandler collectionPopup;

    [Header("트윈비활성화 설정용 탭")]
    public UIButton tab1;
    public UIButton tab2;

    #region 싱글턴패턴
    static GrowingPopupParentHandler instance;

    public static GrowingPopupParentHandler Instance
    {
        get
        {
            return instance;
        }

        set
        {
            instance = value;
        }
    }
    #endregion

    public void Awake()
    {
        // The singleton is set only here, so Instance is null until this object has awakened.
        instance = this;
        darkShield.tweenTarget = null;
    }

    void Update()
    {
        // The label is refreshed every frame, so coin changes made elsewhere show at once.
        coinText.text = ReferenceBook.CoinString;
    }

    public void Init()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.popup);

        growingPopup.gameObject.SetActive(true);
        collectionPopup.gameObject.SetActive(false);
        darkShield.tweenTarget = null;

        // The growing tab is always the one opened first, and it reloads its saved pot state.
        growingPopup.Init();

        // Clears the tabs' tweenTarget so pressing them does not tint any object.
        tab1.tweenTarget = null;
        tab2.tweenTarget = null;

        movePart.transform.DOLocalMoveY(0, 0.7f).SetEase(Ease.OutBack);
    }

    public void PushGrowingTab()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        SoundController.Instance.PlaySound(SoundController.Instance.tick);


        growingPopup.gameObject.SetActive(true);
        collectionPopup.gameObject.SetActive(false);
        growingPopup.Init();
    }

    public void PushCollectionTab()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        SoundController.Instance.PlaySound(SoundController.Instance.tick);

        growingPopup.gameObject.SetActive(false);
        collectionPopup.gameObject.SetActive(true);
        collectionPopup.Init();
    }

    public void Close()
    {
        // 무료 분갈이 받을 때는 다른 버튼으로 이동하면 게임 진행을 저장한다.
        if (Director.Instance.isFreePotGivingTime)
        {
            // Leaving the popup ends the free-pot intro state.
            Director.Instance.isFreePotGivingTime = false;
        }
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        SoundController.Instance.PlaySound(SoundController.Instance.popup);

        movePart.transform.DOLocalMoveY(6000, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            // The daily popup is shown only after the slide-out finishes, and only when the free
            // pot was just given.
            if (LevelSelectionUIManager.Instance.isAfterFreeGivePot)
            {
                LevelSelectionUIManager.Instance.ShowDailyPopupAfterFreePot();
            }
            gameObject.SetActive(false);
        });
    }

    public void UpdateCoin(int _coin)
    {
        SoundController.Instance.PlaySound(SoundController.Instance.coinGetting);
        // Passes the amount and a true flag to ReferenceBook, then shows the new total right away.
        ReferenceBook.UpdateCoinRecord(_coin, true);
        coinText.text = ReferenceBook.CoinString;
    }
}
