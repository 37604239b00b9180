/*
 * Runs the HUD and end-of-level panel of a level scene. Start stores the first instance in the
 * static Instance, picks hint button and icon visibility from GameManager.levelLoaded and the coin
 * count, and starts the scene music when needed. When GameManager.GameEnded fires (subscribed in
 * OnEnable, removed in OnDisable), it sends the clear log and, one second later, shows the win or
 * game-over button layout. The retry, next, home and hint handlers then change shared static state
 * on Director and GameManager and load scenes. After a win on level 6, a one-time popup check can
 * stop home, retry and next before they leave the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PriveLio;
using static PriveLio.Context;
using DG.Tweening;
using WellaZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayUIManager : MonoBehaviour
{
    #region === 싱글톤 ===
    /// <summary>
    /// Set in Start only while null, so a second manager never replaces the first one.
    /// </summary>
    public static GameplayUIManager Instance;

    public GameManager gameManager;
    #endregion

    #region === 게임 엔딩에 나타나는 외부 패널 오브젝트 ===
    public GameObject endUIMainBtnGroup;
  	
    [Header("버튼/UI부분")]
    public UILabel levelText;									  // 상시 노출되는 레벨 표시
    public GameObject btnNext;                                    // Next 버튼
    public GameObject btnHome;                                    // Home 버튼
    public GameObject btnSmallRetry;                              // 작은 Retry 버튼, 마지막 레벨에서 출력
    public GameObject btnRetry;                                   // 기본 Retry 버튼
    public GameObject btnRestart;
    public GameObject btnHint;                                    // Hint 버튼
    [Header("로딩패널")]
    public GameObject loadingPanel;
    [Header("게임 엔딩 부분")]
    public GameObject gameEndUI;

    [Space]
    bool hasWatchedAd;
    /// <summary>
    /// Reset to false on every Start and filled from the second GameEnded argument on a win.
    /// </summary>
    public static bool isFirstWin;

    [Header("힌트버튼에 붙어 있는 아이콘")]
    public GameObject hintAdIcon;
    public GameObject hintCoinIcon;
    /// <summary>
    /// Static, and not reset in Start. It changes only when the end panel is shown after the
    /// one-second delay. The level-6 popup checks read it.
    /// </summary>
    public static bool isWin;

    public GameObject UseCoinForHintPopup;
    /// <summary>
    /// Blocks repeated NextLevel presses. It is not cleared in this class, so it stays set until a
    /// new scene creates a new manager.
    /// </summary>
    bool nextBtnPushed;

    [Header("그로잉팟 본적있니? 팝업")]
    public GameObject GrowingPotNaviPopup;
    #endregion

    #region === Class Life Cycle ===

    void OnEnable()
    {
        GameManager.GameEnded += OnGameEnded;
    }


    void OnDisable()
    {
        GameManager.GameEnded -= OnGameEnded;
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteRewardedAdToEarnCoins;
    }

    void Start()
    {

        if (Instance == null)
        {
            Instance = this;
        }

        #region === Aspect Ratio 설정===
        // Aspect Ratio 설정
        Utilities.Instance.SetCameraAsect();
        #endregion

        #region === 비활성화 ===
        // 비활성화
        gameEndUI.SetActive(false);
        #endregion

        #region === 활성화/ 비활성화 ===
        // The hint button appears from level 9 upward. Level 8 hides it and level 9 shows it.
        if (GameManager.levelLoaded > 8)
        {
            btnHint.SetActive(true);
        }
        else
        {
            btnHint.SetActive(false);
        }

        btnRestart.SetActive(true);
        btnSmallRetry.SetActive(false);
        loadingPanel.SetActive(false);
        levelText.text = "Level " + GameManager.levelLoaded;
        #endregion

        #region === bgm 재생 ===
        PlayBGM();
        #endregion

        isFirstWin = false;
        // For levels 1 to 25 both icons stay hidden, matching ShowHint, which gives the hint
        // directly at those levels.
        if (GameManager.levelLoaded < 26)		  // 힌트가 코인으로 나오는 26 레벨부터
        {
            hintCoinIcon.SetActive(false);
            hintAdIcon.SetActive(false);
        }
        else
        {
            // With fewer than 20 coins the coin option is never offered.
            if (ReferenceBook.CoinInt < 20)		      // 코인이 부족하면
            {
                hintCoinIcon.SetActive(false);
                hintAdIcon.SetActive(true);
            }
            else                                                              // 코인이 충분하면
            {
                // The int overload excludes the upper bound, so rand is 0, 1 or 2. Values 1 and 2
                // pick the ad icon and 0 picks the coin icon.
                int rand = UnityEngine.Random.Range(0, 3);                    // 광고 힌트가 나올 확률 2/3

                if (rand > 0)                                                 // 광고 힌트
                {
                    hintCoinIcon.SetActive(false);
                    hintAdIcon.SetActive(true);
                }
                else                                                          // 코인 힌트
                {
                    hintCoinIcon.SetActive(true);
                    hintAdIcon.SetActive(false);
                }
            }
        }
    }

    #endregion

    #region === 함수들 ===
    /// <summary>
    /// Restarts music only when the game-scene track is not playing, or the playing index differs
    /// from the wanted one. The wanted index is the saved USING_BG pref normally, or
    /// Director.Instance.freeTrialItemIndex during a background free trial. A reload with the same
    /// track keeps it playing.
    /// </summary>
    void PlayBGM()
    {
        if (SoundController.Instance.MusicState != SoundController.PlayingState.PlayingGameSceneBgm)
        {
            SoundController.Instance.PlayGameSceneMusic();
        }
        else               // 재생중인 상태라면
        {
            if (Director.currentFreeType != Director.FREE_TRY_TYPE.BG)					// 현재 무료체험 배경음악 사용중이 아니면 유저 배음으로
            {
                if (PlayerPrefs.GetInt(ReferenceBook.USING_BG) != SoundController.Instance.currentPlayingBGMIndex)
                {
                    SoundController.Instance.PlayGameSceneMusic();
                }
            }
            else                                                                        // 배경음악 무료 체험중이라면
            {
                if (Director.currentFreeType == Director.FREE_TRY_TYPE.BG && SoundController.Instance.currentPlayingBGMIndex != Director.Instance.freeTrialItemIndex)
                {
                    SoundController.Instance.PlayGameSceneMusic();          // 배경음악으로 전환
                }
            }
        }
    }

    /// <summary>
    /// The isWin parameter hides the static field of the same name. The field is set later by the
    /// ShowUI methods. Invoke finds those methods by string, so renaming them breaks the call
    /// without a compile error.
    /// </summary>
    void OnGameEnded(bool isWin, bool firstWin)
    {
        if (isWin)
        {
            LogManager.SendClearLog(true, false);
            isFirstWin = firstWin;
            Invoke("ShowUIWhenWin", 1f);
        }
        else
        {
            LogManager.SendClearLog(false, false);
            Invoke("ShowUIWhenGameOver", 1f);
        }
    }

    void ShowUIWhenGameOver()
    {
        isWin = false;
        gameEndUI.SetActive(true);
        btnNext.SetActive(false);
        btnRetry.SetActive(true);
        // A zero-duration DOLocalMoveX places the button at once. Retry goes to x -34 and Home
        // back to x 119, undoing the x that the last-level win layout may have moved.
        btnRetry.transform.DOLocalMoveX(-34f, 0f);
        btnSmallRetry.gameObject.SetActive(false);
        btnHome.SetActive(true);
        btnHome.transform.DOLocalMoveX(119f, 0f);
        btnRetry.SetActive(true);
    }

    void ShowUIWhenWin()
    {
        isWin = true;
        gameEndUI.SetActive(true);

        // Levels above 10000 hide the main button group and the small Retry, and show neither Next
        // nor Home placement.
        if (GameManager.levelLoaded > 10000)
        {
            endUIMainBtnGroup.SetActive(false);
            btnSmallRetry.SetActive(false);
        }
        else if (GameManager.levelLoaded == (ReferenceBook.MAX_LEVEL_NUMBER))      
        {
            // On the last level there is no Next. Home and the small Retry are placed side by side
            // at y -50, at x 226 and 461.
            endUIMainBtnGroup.SetActive(false);
            btnHome.transform.SetLocalPositionXY(226f, -50f); 
            btnSmallRetry.transform.SetLocalPositionXY(461f, -50f);
            btnSmallRetry.gameObject.SetActive(true);
           
        }
        else																 // 마지막 레벨이 아니라면
        {
            // On every other win, Next and the small Retry replace the large Retry.
            endUIMainBtnGroup.SetActive(true);
            btnNext.SetActive(true);
            btnRetry.SetActive(false);
            btnSmallRetry.gameObject.SetActive(true);

        }
    }

    public void ShareScreenshot()
    {
        // A win uses the level number as the file name, so level 12 gives "12.png" under
        // persistentDataPath. A loss uses gameManager.failedScreenshotName. The file must already
        // exist there.
        string screenshotName = (gameManager.win) ? (GameManager.levelLoaded + ".png") : (gameManager.failedScreenshotName);

        string imagePath = Path.Combine(Application.persistentDataPath, screenshotName);
        ScreenshotSharer.Instance.ShareScreenshot(imagePath);
    }

    public void WatchRewardedAd()
    {
        // The handler unsubscribes itself on completion, and on disable; an ad that never
        // completed leaves one subscription, which the next call replaces.
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteRewardedAdToEarnCoins;
        AdDisplayer.CompleteRewardedAdToEarnCoins += OnCompleteRewardedAdToEarnCoins;
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins();

    }

    void OnCompleteRewardedAdToEarnCoins()
    {
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteRewardedAdToEarnCoins;
        hasWatchedAd = true;
        // Plays one ping per reward unit, 0.5 s apart. For example, 3 gives three pings across
        // about 1.5 s, and 0 or less plays nothing.
        StartCoroutine(CRReward(AdDisplayer.Instance.rewardedHearts));
    }

    IEnumerator CRReward(int rewardValue)
    {
        for (int i = 0; i < rewardValue; i++)
        {
            SoundController.Instance.PlaySound(SoundController.Instance.ping, true, 1f);
            yield return new WaitForSeconds(0.5f);
        }
    }


    /// <summary>
    /// Unlike GoToHomeWithoutLog, this clears Director.stageStarted, sends the stage-end event, and
    /// skips the level-6 popup check.
    /// </summary>
    public void GoToHome()
    {
        gameEndUI.SetActive(false);
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1f);

        Director.stageStarted = false;
        // 로그 스테이지 이벤트 호출 
        DWATTHelper.endStageEvent(false, -1);

        if (Director.currentFreeType != Director.FREE_TRY_TYPE.NONE)
        {
            Director.Instance.ResetCurrenFreeItemInfo();
        }

        GoLoadingScene();
        
    }

    public void GoToHomeWithoutLog()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1f);

        // When the popup shows, the method returns and the player stays in this scene with the
        // popup open.
        if ((isWin && GameManager.levelLoaded == 6) && CanShowGrowingPotNaviPopup())            // 그로잉팟 전용 팝업
        {
            ShowGrowingPotNaviPopup();
            return;
        }

        if (Director.currentFreeType != Director.FREE_TRY_TYPE.NONE)
        {
            Director.Instance.ResetCurrenFreeItemInfo();
        }

        gameEndUI.SetActive(false);
        GoLoadingScene();
    }


    void GoLoadingScene()
    {
        // The destination goes into the static Director.nextSceneName before LoadingScene starts
        // loading. It must be set first.
        Director.nextSceneName = Director.SCENE_LIST.FirstScene.ToString();             // FirstScene 으로 가지만
        SceneManager.LoadSceneAsync("LoadingScene");			                        // LoadingScene으로 넘어간다.
                                                                         
    }

    /// <summary>
    /// Waits 0.3 s, shows the panel and fades the music, then waits 1.5 s. LoadScene adds another
    /// 0.5 s, so FirstScene starts loading about 2.3 s after the call.
    /// </summary>
    IEnumerator ShowLoadingPanel()
    {
        yield return new WaitForSeconds(0.3f);
        loadingPanel.SetActive(true);
        SoundController.Instance.FadeOutVolume();              // 진입시 보이게 했으니 나갈때 없앨때 페이드 걸어서 없애준다.
     
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(LoadScene("FirstScene"));
    }

    #region ===  Retry ===
    public void Retry()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1f);
        // Counted before the ad. NextLevel resets it to 0, and ShowHint logs it with the hint
        // event.
        Director.retryTimes++;

        if (!ReferenceBook.isAdFree)            // 전면광고 표시 여부 검사
        {
            // The reload runs inside the callback whatever success reports. Reloading the active
            // scene with levelLoaded unchanged replays the same level.
            AdManager.ShowInterstitial("Retry", false, (success) =>
            {
                    SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            });
        }
        else
        {
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        }

    }

    public void RetryWithoutLog()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1f);
       
        // 그로잉팟 전용 팝업
        if (isWin && GameManager.levelLoaded == 6 && CanShowGrowingPotNaviPopup())   
        {
            ShowGrowingPotNaviPopup();
            return;
        }

        // Counted only after the popup check, so a retry stopped by the popup adds nothing.
        Director.retryTimes++;

        if (!ReferenceBook.isAdFree)			// 전면광고 표시 여부 검사
        {
            AdManager.ShowInterstitial("Retry", false, (success) =>
            {
                    SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            });
        }
        else
        {
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        }
    }

    #endregion

    #region === Hint ===
    /// <summary>
    /// At levels 1 to 6 the hint is given with no sound, log or pushHintBtn flag. Start only shows
    /// the button from level 9.
    /// </summary>
    public void ShowHint()
    {
        // 레벨 6 초과일 때 힌트 로그를 남김, 힌트 버튼 누름
        if (GameManager.levelLoaded > 6)                		       
        {
            SoundController.Instance.PlaySound(SoundController.Instance.hint, true, 1f);
            DWATTHelper.logEvent("HintBtn", GameManager.levelLoaded, Director.retryTimes);
            gameManager.pushHintBtn = true;
        }

        // 레벨이 25레벨을 넘으면
        if (GameManager.levelLoaded > 25)
        {
            // 힌트에 광고 아이콘이 붙어 있을때
            if (hintAdIcon.activeSelf)
            {
                // 영상 광고를 보여줄 수 있으면
                if (PriveLio.Context.AdManager.IsPossibleToShowVideo())
                {
                    // The hint is given and the button hidden only when the video reports success.
                    // Otherwise the button stays for another try.
                    PriveLio.Context.AdManager.ShowVideo("Hint", (success) =>
                    {
                        if (success)
                        {
                            gameManager.ShowHint();
                            btnHint.SetActive(false);
                        }
                    }, 0);
                }
                else
                {
                    // The interstitial fallback gives the hint whatever its success value.
                    PriveLio.Context.AdManager.ShowInterstitial("Hint", true, (success) =>
                    {
                        gameManager.ShowHint();
                        btnHint.SetActive(false);
                    });
                }
            }
            else
            {
                // The coin icon opens the coin popup instead. No coins are spent here.
                UseCoinForHintPopup.SetActive(true);
            }
        }
        else                        // 25레벨까지는 바로 힌트
        {
            gameManager.ShowHint();
            btnHint.SetActive(false);
        }
    }
    #endregion

    #region === NextLevel ===
    public void NextLevel()
    {
        if (nextBtnPushed)
        {
            return;
        }
        nextBtnPushed = true;

        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1f);
        // Reset before the popup check, so a press stopped by the popup still clears the count and
        // leaves nextBtnPushed set.
        Director.retryTimes = 0;                // 재도전 횟수 초기화
        if ((isWin && GameManager.levelLoaded == 6) && CanShowGrowingPotNaviPopup())     // 그로잉팟 전용 팝업
        {
            ShowGrowingPotNaviPopup();
            return;
        }

        if (Director.currentFreeType != Director.FREE_TRY_TYPE.NONE)
        {
            // While a free trial is active, each level advance adds one use until the counter
            // reaches 4. The next advance clears the trial info.
            if (Director.Instance.freeTrialTimes < 4)
            {
                Director.Instance.freeTrialTimes++;
            }
            else
            {
                Director.Instance.ResetCurrenFreeItemInfo();
            }
        }

        // Incremented before reloading the same scene, so the new scene's Start reads the next
        // level number. The load begins after LoadScene's 0.5 s wait.
        GameManager.levelLoaded++;
        StartCoroutine(LoadScene(SceneManager.GetActiveScene().name));
    }

    IEnumerator LoadScene(string name)
    {
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadSceneAsync(name);
    }
    #endregion



    public void ShakeHintBtn()
    {
        // Needs an Animator on the hint button with a state named HintShake.
        btnHint.GetComponent<Animator>().Play("HintShake");
    }

    /// <summary>
    /// Returns false when saved growing data has isGrowing set, or when the DID_SEE_POT_POPUP pref
    /// is true. Missing growing data (null) goes straight to the pref check.
    /// </summary>
    bool CanShowGrowingPotNaviPopup()
    {
        bool showPopup = true;

        GrowingData growingData = DataSaver.loadData<GrowingData>(ReferenceBook.GROWING_DATA_NAME);

        if (growingData != null)
        {
            if (growingData.isGrowing)
                return false;
        }

        if (PlayerPrefsX.GetBool(ReferenceBook.DID_SEE_POT_POPUP, false))
        {
            showPopup = false;
        }

        return showPopup;
    }

    void ShowGrowingPotNaviPopup()
    {
        // Hides the ending visuals on the end panel's GameEndPopupHandler so the popup is shown
        // alone.
        gameEndUI.GetComponent<GameEndPopupHandler>().endingAvocado.SetActive(false);
        gameEndUI.GetComponent<GameEndPopupHandler>().flowerShower.SetActive(false);

        GrowingPotNaviPopup.SetActive(true);
        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1f);
    }
    #endregion
}
