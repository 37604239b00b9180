/*
 * Drives the level selection screen. On the first visit of a run it plays a timed intro, waiting
 * first for a GDPR prompt when one is required; later visits only fade in. Start reads the saved
 * progress and star records to choose showingLevel. Every arrow, not-three-star or skip press
 * changes that field and calls SetUpMainScreen, and Update redraws the toggles, arrows and label
 * every frame. PlayGame passes the level on through GameManager.levelLoaded and opens
 * LoadingScene.
 */
using WellaZo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelSelectionUIManager : MonoBehaviour {

	static bool firstStart = true;
	static LevelSelectionUIManager instance;

	//for Fade-in/out-Effect
	[Header("페이드아웃 판")]
	public FadeController fader;

	[Header("Intro")]
	public GameObject introPanel;

	[Header("기본 화면 부분")]
	public UILabel levelText;
	public UI2DSprite screenShot;
	public UISprite toBefore, toNext;
	public GameObject[] stars;
	public GameObject growingBtn;

    [Header("코인치트키")]
    public GameObject coinCheatBtn;

    [Header("설정패널 부분")]
	public GameObject SettingUI;
	public UIButton btnSoundOn, btnSoundOff, btnMusicOn, btnMusicOff;

	[Header("아이템 설정패널 부분")]
	public GameObject ItemSettingUI;

	[Header("데일리리워드 패널")]
	public DailyRewardPopupHandler dailyRewardPanel;

	Animator menuAnimator;


	//for Intro-Animation
	[Header("IntroAnimation Area")]
	public GameObject fadeScreen;
	public Camera introCamera;
	public GameObject clickShield;
	int showingLevel;
	int maxSolvedLevel;

	[Header("GrowingPopup")]
	public GrowingPopupParentHandler growingPopup;
	public GameObject clickShieldOnGrowingBtn;
	public GameObject wateringNotofyingIcon;


	[Header("화분키우세요! 안내 팝업")]
	public GameObject growUpYourPotPopup;
	GrowingData myPotData;
    DateTime levelCompleteTime;
    DateTime growingStartTime;

	[HideInInspector]
	public bool isAfterFreeGivePot;

	[Header("별이 완벽하지 않은 전후 레벨")]
	public GameObject notThreeStarLevelBefore;
	public GameObject notThreeStarLevelNext;
	/// <summary>
	/// Cached once in Start for the two not-three-star searches; SetUpMainScreen reads a fresh copy
	/// for the stars instead.
	/// </summary>
	int[] starRecords;
	/// <summary>
	/// -1 means no such level. The matching jump button is hidden while its value is -1.
	/// </summary>
	int notPerfectLevelBefore = -1;
	int notPerfectLevelNext = -1;


	[Header("못푼레벨 스킵 버튼/패널")]
	public GameObject skipLevelBtn;
	public GameObject skipLevelPanel;

	bool isPlayBtnClicked;

	[Header("LoadingPanel")]
	public GameObject loadingPanel;

	
	[Header("엔조이 팝업")]
	public GameObject enjoyingPopup;

	// Splash Screen Display Config
	[Header("Splash Screen Display Config")]
	public bool showSplashScreen = true;
	public float splashScreenTime = 3.0f;


	public static LevelSelectionUIManager Instance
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

	


	void Awake()
	{
		instance = this;
		fader.gameObject.SetActive(true);
	}

	void Start () {
		notThreeStarLevelBefore.SetActive(false);
		notThreeStarLevelNext.SetActive(false);

		// Director.isGameStarted is static, so the intro plays once per run. It is set at once, so
		// a reload of this scene takes the else branch.
		if (!Director.isGameStarted)
		{
			introPanel.SetActive(true);
			Director.isGameStarted = true;
			
			// In the EU without recorded consent, the intro starts inside the ShowGDPR callback,
			// whatever result that callback receives.
			if (BMGDPR.IsEU () && !PriveLio.Platform.IsGDPRAgreed) {
				BMGDPR.ShowGDPR (null, (bool result) => {
					StartCoroutine (IntroAction ());
				});
			}
			else {
				StartCoroutine(IntroAction());
			}
		}
		else
		{
			introPanel.SetActive(false);
			// A returning visit gets a 0.3 s fade-out. Menu music starts only if music is on and
			// the menu track isn't already playing.
			fader.FadeOut(0.3f,null);
			if(!SoundController.Instance.IsMusicOff()
				&& SoundController.Instance.MusicState != SoundController.PlayingState.PlayingMainSceneBgm)
			{
				SoundController.Instance.PlayMainSceneMusic(true);
			}
		}

		stars[0].SetActive(false);
		stars[1].SetActive(false);
		stars[2].SetActive(false);

		isPlayBtnClicked = false;

		//화분 안내팝업 구현
		if(Director.Instance.isFreePotGivingTime){
			isAfterFreeGivePot = true;
		}

		//로컬푸시 알람 등록
		if(!PlayerPrefsX.GetBool(ReferenceBook.DAILY_MESSAGE_REGISTERED, false)){
			NotifyingCenter.RegisterDaily();
		}

		
		menuAnimator = SettingUI.GetComponentInChildren<Animator>();
		SettingUI.SetActive(false);

		//기본정보 받아오기
		maxSolvedLevel = PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL, 0);
		// Shows the level after the last solved one: a saved value of 5 gives showingLevel 6,
		// while a saved MAX_LEVEL_NUMBER keeps that level on screen. The next line leaves
		// maxSolvedLevel at the saved value in both cases.
		showingLevel = maxSolvedLevel == ReferenceBook.MAX_LEVEL_NUMBER ? maxSolvedLevel : maxSolvedLevel+1;
		maxSolvedLevel = maxSolvedLevel == ReferenceBook.MAX_LEVEL_NUMBER ? maxSolvedLevel : showingLevel-1;
		screenShot.sprite2D = Resources.Load<Sprite>("Screenshots/"+showingLevel.ToString());

		//별갯수 보여주기
		starRecords = PlayerPrefsX.GetIntArray(ReferenceBook.STAR_RECORD, 0, 3000);
		// Records are 0-based, so level 6 reads index 5. The value, from 0 to 3, lights that many
		// of the three star objects.
		int starRecord = starRecords[showingLevel-1];

		for(int i = 0; i<starRecord; i++){
			stars[i].SetActive(true);
		}

		SetUpNotThreeStarLevelBtn();

		// During free-pot time, Start shows the guide popup and a shield over the growing button,
		// then returns. Neither the daily reward nor the watering icon check runs.
		if(Director.Instance.isFreePotGivingTime){
			growUpYourPotPopup.SetActive(true);
			SoundController.Instance.PlaySound(SoundController.Instance.popup, true);
			clickShieldOnGrowingBtn.SetActive(true);
			return;
		}else{
			DateTime lastDailyRewardTime = new DateTime();
			//데일리 리워드 정보 없다면
			if(PlayerPrefs.GetString(ReferenceBook.LAST_DAILY_REWARD_TIME, "NONE") == "NONE"){
				if(maxSolvedLevel >= 6){//6레별보다 높을면
					dailyRewardPanel.gameObject.SetActive(true);
					dailyRewardPanel.ShowPopup(0);
				}
			}else{
				DateTime.TryParse(PlayerPrefs.GetString(ReferenceBook.LAST_DAILY_REWARD_TIME) , out lastDailyRewardTime);
				// The next reward opens 22 hours after the last one: a reward claimed at 08:00 is
				// due again from 06:00. Nothing is offered after day 6. If the stored string fails
				// to parse, DateTime's default is kept, which makes the reward due.
				DateTime timeToGo = lastDailyRewardTime.AddHours(22);
				if(timeToGo < DateTime.Now){
					int lastDayNum = PlayerPrefs.GetInt(ReferenceBook.LAST_DAILY_REWARD_NUM, 0);
					if(lastDayNum < 6){
						dailyRewardPanel.gameObject.SetActive(true);
						dailyRewardPanel.ShowPopup((lastDayNum+1));
					}
				}
			}
		}

		UpdateWateringNotiIcon();
	}

	void Update()
	{
		
		// Runs every frame, so the toggles and label follow changes made anywhere, including from
		// popups.
		UpdateSFXButtons();
		UpdateMusicButtons();
		UpdateArrows();
		levelText.text = "Level "+showingLevel;

	}

	void UpdateWateringNotiIcon(){

		if(DataSaver.loadData<GrowingData>(ReferenceBook.GROWING_DATA_NAME) == null) return;

		myPotData = DataSaver.loadData<GrowingData>(ReferenceBook.GROWING_DATA_NAME);
		DateTime.TryParse(myPotData.growingStartTime, out growingStartTime);

		// A start year below the threshold means nothing is growing, so the icon is hidden. This
		// also covers a failed parse, which leaves DateTime.MinValue.
		if(growingStartTime.Year < 2018){
			if(wateringNotofyingIcon.activeSelf){
				wateringNotofyingIcon.SetActive(false);
			}
			return;
		}
        // The base wait is 12 hours, minus 2 hours per watched ad and 12 hours per water held. For
        // example, 2 ads and no water give 8 hours; with water held, the time is already reached.
        levelCompleteTime = growingStartTime.AddHours(12-(myPotData.adWatchingTimes*2)-(myPotData.havingWater*12));
        if (DateTime.Now > levelCompleteTime) {
            if (! wateringNotofyingIcon.activeSelf && ! growingPopup.gameObject.activeSelf) {
                wateringNotofyingIcon.SetActive(true);
            }
        } else {
            if(wateringNotofyingIcon.activeSelf){
                wateringNotofyingIcon.SetActive(false);
            }
        }
    }

	/// <summary>
	/// 0.2 s pause, fade out over the intro panel, 3 s on screen, fade in, hide the panel, fade
	/// out. After 0.3 s more, music starts, and Korean systems without agreed terms are shown the
	/// terms.
	/// </summary>
	IEnumerator IntroAction()
	{
		yield return new WaitForSeconds(0.2f);
		fader.FadeOut(0.5f, null);
		
		
		yield return new WaitForSeconds(3f);
		fader.FadeIn(0.5f);
		yield return new WaitForSeconds(0.5f);
		introPanel.SetActive(false);
		fader.FadeOut(0.5f);
		yield return new WaitForSeconds(0.3f);
		if(!SoundController.Instance.IsMusicOff()
			&& SoundController.Instance.MusicState != SoundController.PlayingState.PlayingMainSceneBgm)
		{
			SoundController.Instance.PlayMainSceneMusic(true);
		}

        //한국어 환경에서 약관 미동의 시 약관 표시
        if (Application.systemLanguage == SystemLanguage.Korean && BMTerms.IsTermsAgree() == false) {
            BMTerms.ShowTerms ();
        }
	}

    /// <summary>
    /// On success, copies the wallet's adfree item count into the AD_FREE preference; on failure it
    /// only logs.
    /// </summary>
    void AndroidSelfRestore() {
        StoreService.ProcessRestoreAllPurchases((bool success) => {
            if (success) {
                Debug.Log(" _____________ SUCCESS :: " + PriveLio.Wallet.GetItemCount("adfree"));
                PlayerPrefs.SetInt(ReferenceBook.AD_FREE, PriveLio.Wallet.GetItemCount("adfree"));
            }
            else {
                Debug.Log(" _____________ FAIL :: " + PriveLio.Wallet.GetItemCount("adfree"));
            }
        });
    }

	//Level Selection Button Set Update_ or Hide
	void UpdateArrows(){
        
		//최초 레벨이면 돌아가기 버튼 없애기
		if(showingLevel == 1){
			if(toBefore.gameObject.activeSelf)
				toBefore.gameObject.SetActive(false);
				
		//최초아니면 보여주기
		}else{
			if(!toBefore.gameObject.activeSelf)
				toBefore.gameObject.SetActive(true);
			
		}

		//MAX 레벨이면
		if(showingLevel == ReferenceBook.MAX_LEVEL_NUMBER){
			if(toNext.gameObject.activeSelf)
				toNext.gameObject.SetActive(false);
			if(skipLevelBtn.activeSelf)
				skipLevelBtn.SetActive(false);
		}else if(showingLevel >= maxSolvedLevel+1){
			if(toNext.gameObject.activeSelf)
				toNext.gameObject.SetActive(false);
			if(!skipLevelBtn.activeSelf)
				skipLevelBtn.SetActive(true);
		//MAX 레벨이 아니면 다음버튼 보여주기
		}else if(showingLevel < (maxSolvedLevel+1)){
			if(!toNext.gameObject.activeSelf)
				toNext.gameObject.SetActive(true);
			if(skipLevelBtn.activeSelf)
				skipLevelBtn.SetActive(false);
		}
	}

	/// <summary>
	/// After the delay, lifts the click shield. Then, once the saved level is past 19, advances a
	/// counter at most once per calendar day.
	/// </summary>
	IEnumerator CRHideSplashScreen(float delay)
	{
		yield return new WaitForSeconds(delay);

		clickShield.SetActive(false);

		if (PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL, 0) > 19) {
			DateTime currentTime = System.DateTime.Now.Date;
			DateTime lastTime = Convert.ToDateTime(PlayerPrefs.GetString(ReferenceBook.LAST_CHALLENGE_SHOW_DATE, "1987/05/26"));
			if (currentTime.Date > lastTime.Date) {
				// The counter starts from 10000 when unset, so the first day stores 10001. It
				// stops before 10006, so only the values 10001 to 10005 reach
				// GameManager.levelLoaded.
				int nextStage = PlayerPrefs.GetInt(ReferenceBook.LAST_SHOWED_CHANLLENGE_NUM, 10000) + 1;
				if (nextStage < 10006) {
					PlayerPrefs.SetString(ReferenceBook.LAST_CHALLENGE_SHOW_DATE, currentTime.ToString());
					PlayerPrefs.SetInt(ReferenceBook.LAST_SHOWED_CHANLLENGE_NUM, nextStage);

					GameManager.levelLoaded = nextStage;
				}
			}
		}
	}


	public void ShowSettingPopup()
	{
		if(ItemSettingUI.activeSelf)
		{
			return;
		}

		
		SoundController.Instance.PlaySound(SoundController.Instance.button, true);
		SoundController.Instance.PlaySound(SoundController.Instance.popup, true);
		SettingUI.SetActive(true);
		// Slides the MovePart child to local Y -5600 over 0.4 s. CloseSettingPopup slides it back
		// to 0 before deactivating the panel.
		SettingUI.transform.Find("MovePart").DOLocalMoveY(-5600, 0.4f).SetEase(Ease.InOutCirc);
	}

	public void PushBrushBtn()
	{
		ShowItemSettingPopup(0);
	}

	public void PushCharacterBtn()
	{
		ShowItemSettingPopup(1);
	}

	public void PushBgBtn()
	{
		ShowItemSettingPopup(2);
	}

	/// <summary>
	/// 0 is the brush tab, 1 the character tab, 2 the background tab, as passed by the three Push
	/// buttons.
	/// </summary>
	public void ShowItemSettingPopup(int showingTabNum)
	{
		if(ItemSettingUI.activeSelf)
		{
			return;
		}
		SoundController.Instance.PlaySound(SoundController.Instance.button, true);
		SoundController.Instance.PlaySound(SoundController.Instance.popup, true);

		ItemSettingUI.SetActive(true);
		ItemSettingUI.GetComponent<ItemSettingPenelManager>().Activate(showingTabNum);
	}

	public void HandleExitButton()
	{
		StartCoroutine(HideMenuPanel());
	}

	IEnumerator HideMenuPanel()
	{
		yield return new WaitForSeconds(0.2f);
		SettingUI.SetActive(false);
	}

	//PUSH SETTING BUTTON
	public void HandleMenuButton()
	{
		if(clickShield.activeSelf){
			return;
		}

		SoundController.Instance.PlaySound(SoundController.Instance.button, true);
		SettingUI.SetActive(true);
	}

	public void HandleSwitchButton()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.button, true);
	}

	void UpdateSFXButtons()
	{
		if(SoundController.Instance.IsSFXOff())
		{
			btnSoundOn.gameObject.SetActive(false);
			btnSoundOff.gameObject.SetActive(true);
		}
		else
		{
			btnSoundOn.gameObject.SetActive(true);
			btnSoundOff.gameObject.SetActive(false);
		}
	}

	void UpdateMusicButtons()
	{
		if(SoundController.Instance.IsMusicOff())
		{
            btnMusicOff.gameObject.SetActive(true);
            btnMusicOn.gameObject.SetActive(false);
        }
        else
		{
            btnMusicOff.gameObject.SetActive(false);
            btnMusicOn.gameObject.SetActive(true);
        }
	}

	public void Fadeout()
	{
		StartCoroutine(CoFadeout());
	}
	
	/// <summary>
	/// Waits 0.5 s, then raises the fade sprite's alpha linearly from 0 to 1 over 1 s of frame
	/// time, keeping the sprite's colour.
	/// </summary>
	IEnumerator CoFadeout()
	{
		float counter = 0;
		float duration = 1f;

		Color spriteColor = fadeScreen.GetComponent<SpriteRenderer>().color;
		yield return new WaitForSeconds(0.5f);

		while (counter < duration)
		{
			counter += Time.deltaTime;
			float alpha = Mathf.Lerp(0f, 1f, counter / duration);

			fadeScreen.GetComponent<SpriteRenderer>().color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, alpha);
			alpha += Time.deltaTime * 3f;

			yield return null;
		}

		// With nothing solved yet, goes straight to level 1 in PlayScene. The lines below still
		// run before the load takes effect.
		if(PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL, 0) == 0){
			GameManager.levelLoaded = 1;
			SceneManager.LoadScene("PlayScene");
		}

		fadeScreen.gameObject.SetActive(false);
		introCamera.gameObject.SetActive(false);

		StartCoroutine(CRHideSplashScreen(0.2F));
	}


	public void PushNextLevelButton()
	{

		SoundController.Instance.PlaySound(SoundController.Instance.tick, true);
		
		showingLevel++;
		SetUpMainScreen();
	}

	public void PushBeforeLevelButton()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.tick, true);
		
		showingLevel--;
		SetUpMainScreen();
	}

	/// <summary>
	/// Refreshes the screenshot, stars and jump buttons. Update redraws the arrows and the label.
	/// </summary>
	void SetUpMainScreen(bool skipLevel = false) {
        //이미지 업데이트
        screenShot.sprite2D = Resources.Load<Sprite>("Screenshots/" + showingLevel.ToString());

		//별갯수 보여주기
		stars[0].SetActive(false);
		stars[1].SetActive(false);
		stars[2].SetActive(false);

		int[] allStarRecord = PlayerPrefsX.GetIntArray(ReferenceBook.STAR_RECORD, 0, 3000);
		int starRecord = allStarRecord[showingLevel-1];

		for(int i = 0; i<starRecord; i++){
			stars[i].SetActive(true);
		}

		SetUpNotThreeStarLevelBtn();
		//이펙트
		if(skipLevel){
			SoundController.Instance.PlaySound(SoundController.Instance.levelSkip, true);
			Sequence levelTextSeq = DOTween.Sequence();
			levelTextSeq.Append(levelText.gameObject.transform.DOScale(Vector3.one*1.5f, 0.25f));
			levelTextSeq.Append(levelText.gameObject.transform.DOScale(Vector3.one, 0.25f));
			levelTextSeq.Append(levelText.gameObject.transform.DOScale(Vector3.one*1.5f, 0.25f));
			levelTextSeq.Append(levelText.gameObject.transform.DOScale(Vector3.one, 0.25f));
		}
	}

	/// <summary>
	/// Level 1 has no earlier level, and the level after the last solved one has no later reachable
	/// level, so in those cases the buttons are hidden without searching.
	/// </summary>
	void SetUpNotThreeStarLevelBtn()
	{
		//최초 레벨이면 돌아가기 버튼 없애기
		if(showingLevel == 1){
			notThreeStarLevelBefore.SetActive(false);
		}else{
			//최초아니면 별 온전하지 않은 레벨을 구해서 그 숫자가 음수가 아닐 경우 버튼 내림
			notPerfectLevelBefore = GetNotThreeStarLevelBefore();
			notThreeStarLevelBefore.SetActive(!(notPerfectLevelBefore == -1));
		}

		//MAX 레벨이면 
		if(showingLevel == ReferenceBook.MAX_LEVEL_NUMBER){
			notThreeStarLevelNext.SetActive(false);
		//MAX 레벨이 아니면 다음버튼 보여주기
		}else if(showingLevel == (maxSolvedLevel+1)){
			notThreeStarLevelNext.SetActive(false);
		}else{
			notPerfectLevelNext = GetNotThreeStarLevelNext();
			notThreeStarLevelNext.SetActive(!(notPerfectLevelNext == -1));
		}
	}

	public void PushNotThreeStarLevelBeforeBtn()
	{
		showingLevel = notPerfectLevelBefore;
		SetUpMainScreen();
	}

	public void PushNotThreeStarLevelNextBtn()
	{
		showingLevel = notPerfectLevelNext;
		SetUpMainScreen();
	}

	/// <summary>
	/// Ignored after the first tap, while terms are unagreed on a Korean system, or while either
	/// settings popup is open.
	/// </summary>
	public void PlayGame()
	{
		if(isPlayBtnClicked){
			return;
		}

        if (Application.systemLanguage == SystemLanguage.Korean && BMTerms.IsTermsAgree() == false) {
            return;
        }

		if(ItemSettingUI.activeSelf || SettingUI.activeSelf){
			return;
		}

		isPlayBtnClicked = true;
		GameManager.levelLoaded = showingLevel;
		SoundController.Instance.PlaySound(SoundController.Instance.play, true);

		// LoadingScene loads Director.nextSceneName once its typing finishes, so the name must be
		// set before LoadingScene opens.
		Director.nextSceneName = Director.SCENE_LIST.PlayScene.ToString();
		SceneManager.LoadSceneAsync("LoadingScene");
	}

	//위로 띄워진 팝업을 닫을때
	public void CloseSettingPopup()
	{
		SettingUI.transform.Find("MovePart").DOLocalMoveY(0, 0.6f).OnComplete(()=>
																			  {
			SettingUI.SetActive(false);
		});	
	}

    public void AddCoinByCheatBtn() {
        PlayerPrefs.SetInt(ReferenceBook.COIN, 10000);
        SoundController.Instance.PlaySound(SoundController.Instance.coinGetting, true);
    }


	//화분보상 패널 열기.
	public void ShowGrowingPopup(){
		// During free-pot time, opening the popup dismisses the guide popup and its shield instead
		// of playing the button sound.
		wateringNotofyingIcon.SetActive(false);

        if (Director.Instance.isFreePotGivingTime) {
            growUpYourPotPopup.SetActive(false);
            clickShieldOnGrowingBtn.SetActive(false);
        } else {
            SoundController.Instance.PlaySound(SoundController.Instance.button, true);
        }
		growingPopup.gameObject.SetActive(true);
		growingPopup.Init();
	}

	public void ShowEnjoyingPopup(){
		enjoyingPopup.SetActive(true);
	}

	//무료 화분 받은 후 자동실행
	public void ShowDailyPopupAfterFreePot () {
		dailyRewardPanel.gameObject.SetActive(true);
		dailyRewardPanel.ShowPopup(0);

		isAfterFreeGivePot = false;
	}


	/// <summary>
	/// Scans backward and returns a 1-based level. For example, showing 5 with records 3,2,3,3
	/// checks levels 4 and 3, then returns 2.
	/// </summary>
	int GetNotThreeStarLevelBefore(){

		//전 레벨부터 처음레벨(0)까지 돌리면서 3개가 아니면 그 레벨 리턴
		for(int i = showingLevel-2; i>=0; i--){
			if(starRecords[i] < 3){
				return i+1;
			}
		}
		//없으면 -1 리턴
		return -1;
	}

	int GetNotThreeStarLevelNext(){
		//다음 레벨부터 마지막 달성가능한 레벨(maxSolvedLevel+1까지 돌리면서 3개가 아니면 그 레벨 리턴
		int maxPoint = maxSolvedLevel == ReferenceBook.MAX_LEVEL_NUMBER ? maxSolvedLevel : maxSolvedLevel+1;
		for(int i = showingLevel; i<maxPoint; i++){
			if(starRecords[i] < 3){
				return i+1;
			}
		}
		//없으면 -1 리턴
		return -1;

	}


	//레벨 건너뛰기 관련
	public void PushSkipLevelBtn(){
		// Skipping needs at least 100 coins; with fewer, the NotEnoughCoinPopupHandler notice
		// slides in and out instead.
		if(ReferenceBook.CoinInt < 100){
			NotEnoughCoinPopupHandler.Instance.TurnOn();
		}else{
			skipLevelPanel.SetActive(true);
			skipLevelPanel.GetComponent<SkipLevelPanelHandler>().Init();
		}
	}

	public void UseCoinForSkipLevel(){
		// Raises the saved solved level by one and shows the level after it: a saved 5 becomes 6,
		// and level 7 is shown.
		maxSolvedLevel = PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL, 0)+1;
		PlayerPrefs.SetInt(ReferenceBook.MAX_SOLVED_LEVEL, maxSolvedLevel);
		showingLevel = (maxSolvedLevel+1);

		SetUpMainScreen(true);
	}

}
