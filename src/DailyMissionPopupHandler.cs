/*
 * Runs a daily mission popup that either lists the day's three missions with a coin claim or, once
 * all three are done and fewer than seven rewards have been claimed, shows a wheel that awards a
 * random seed. OnEnable loads the saved DailyMissionData, picks one of the two panels, and slides
 * the panel in. Close slides it out and deactivates the object, so every reopening runs OnEnable
 * again. The wheel recycles a pool of ten sprite objects and a queue of twenty candidate ids: each
 * falling seed takes one of each and returns both when its tween ends. canBtnPush and the
 * coroutines CheckWorkingTime and CoStartWheel share state across taps, and every claim path adds
 * one to the PlayerPrefs day counter that picks the panel.
 */
using System.Collections;
using System.Collections.Generic;
using PriveLio;
using static PriveLio.Context;
using DG.Tweening;
using WellaZo;
using UnityEngine;

public class DailyMissionPopupHandler : MonoBehaviour
{
    public DailyMissionManager myManager;
    
    public GameObject movePanel;
    public GameObject backBtn;
    
    [Header("데일리 미션 보이는 부분")]
    public GameObject missionPart;
    public GameObject[] checkSigns;
    public GameObject secondMission;
    public UILabel secondMissionText;
    public GameObject levelMission;
    public UILabel levelMissionText;
    public UISprite seedSprite;
    public UISprite notSeedSprite;
    
    public UILabel coinText;
    public GameObject coinPartBtns;
    
    public UILabel remainTime;
    public GameObject getBtn;
    public GameObject doubleGetBtn;
    public UILabel getCoinText;
    public UILabel doubleGetCoinText;
    public GameObject coinInBack;
    
    
    [Header("선물(시드)지급 부분")]
    public GameObject randomSeedPart;
    public GameObject seedPanelSideDeco;
    public GameObject seedPartBtns;
    public GameObject seedShuffler;
    public GameObject seedParentPart;
    /// <summary>
    /// Local y where pooled seeds wait above the view; each finished drop puts its seed back here,
    /// and seedCreate_endY is the matching point below.
    /// </summary>
    private float seedCreate_startY = 1700f;
    /// <summary>
    /// Height that startSeed is put at when the reel is reset for a re-spin.
    /// </summary>
    private float seedCreate_middleY;
    private float seedCreate_endY = -1700f;
    public GameObject startSeed;
    public UILabel seedNameText;
    public GameObject wheelStartBtn;
    public GameObject seedGetBtn;
    public GameObject oneMoreTimeBtn;
    public GameObject seedBackLight;
    public GameObject avocadoDeco;

    private bool haveStarted;
    /// <summary>
    /// Seconds one seed takes to fall, so a smaller value means a faster reel; the spin ends once
    /// it reaches 2.8.
    /// </summary>
    private float wheelSpeed = 1;
    private DailyMissionData data;
    /// <summary>
    /// Seconds since the spin began, counted by CheckWorkingTime up to 6; CoStartWheel compares it
    /// with a random slow-down point.
    /// </summary>
    private float workingTime;
    private bool canBtnPush = true;
    
    /// <summary>
    /// Twenty distinct character item ids not on sale; ids cycle through this queue as seeds fall
    /// and return.
    /// </summary>
    private Queue<int> candidateSeedList = new Queue<int>();
    /// <summary>
    /// Pool of the ten falling seed objects; a seed is out of the queue while its drop tween runs.
    /// </summary>
    private Queue<GameObject> movingSeedList = new Queue<GameObject>();
    /// <summary>
    /// Id of the last seed dequeued; after a spin it holds the won seed that the name label, the
    /// grant and the fail sprite use.
    /// </summary>
    private int seedNum;
    private GameObject resultSeed;
    
    
    public FreeCoinController flyingCoinCotroller;

    
    void OnEnable()
    {
        data = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
        
        //미션을 모두 했을 때, 최종 테스트 유닛당, 주간 미션이 끝나는 날짜보다 적을 때, 그러면 병아리를 준다.
        if (data.isWateringCompleted && data.isSecondMissionComplete && data.isThirdMissionComplete)
        {
            // The counter goes up once per claimed reward. With counts 0 to 6 the seed wheel is
            // shown; from the seventh claim on, a fully completed day goes to the mission panel
            // and its coin buttons instead.
            int finalMissionDays = PlayerPrefs.GetInt(ReferenceBook.DAILY_MISSION_DAYS, 0);
            if (finalMissionDays < 7)
            {
                SetRandomSeedPanel();
            }
            //데일리 미션 상황을 보여준다.
            else
            {
                SetMissionDisplay();
            }
        }
        //미션을 모두 하지 않았을 때, 데일리 미션 상황을 보여준다.
        else
        {
            SetMissionDisplay();
        }
        
        
        // Runs after either set-up, so the panel always slides in from y 5700 with the current
        // coin balance.
        Show();
    }
    
    private void Show()
    {
        // Starts far above so the OutBack ease drops it into place; Close sends it back to the
        // same height.
        movePanel.transform.localPosition = new Vector3(0, 5700,0);
        movePanel.transform.DOLocalMoveY(0f, 0.7f).SetEase(Ease.OutBack);
        coinText.text = ReferenceBook.CoinString;
        coinInBack.SetActive(false);
    }
    public void Close()
    {
        // Deactivating only after the tween finishes lets the slide-out play; since the object is
        // then inactive, the next activation reruns OnEnable and reloads the saved data.
        movePanel.transform.DOLocalMoveY(5700 , 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            coinInBack.SetActive(true);
            gameObject.SetActive(false);
        });
    }


    private void Update()
    {
        // Copied every frame so the countdown kept by the manager stays current while the popup is
        // open.
        remainTime.text = myManager.remainTime;
    }

    


    
    
    //데일리 미션 설정
    private void SetMissionDisplay()
    {
        // Hides every part of the seed wheel, since the same popup object may last have shown it.
        randomSeedPart.SetActive(false);
        seedPartBtns.SetActive(false);
        seedPanelSideDeco.SetActive(false);
        missionPart.SetActive(true);
        backBtn.SetActive(true);


        if (data.isWateringCompleted)
        {
            // checkSigns holds one tick per mission in order: watering, second, third, so it needs
            // at least three entries.
            checkSigns[0].SetActive(true);
        }
        else
        {
            checkSigns[0].SetActive(false);
        }
        if (data.isSecondMissionComplete)
        {
            checkSigns[1].SetActive(true);
        }
        else
        {
            checkSigns[1].SetActive(false);
        }
        if (data.isThirdMissionComplete)
        {
            checkSigns[2].SetActive(true);
        }
        else
        {
            checkSigns[2].SetActive(false);
        }


        //두번째 미션 부분
        if (data.secondMissionType == -1)
        {
            // A type of -1 means there is no second mission today, so its row is hidden.
            secondMission.SetActive(false);
        }
        //오늘 사용될 유닛과 라인에 대한 참조정보
        else
        {
            secondMission.SetActive(true);
            // secondMissionTargetNum indexes a different catalogue per type: characterItems for
            // SEED, lineItems for BRUSH, bgItems for BG. A type outside these three leaves the row
            // shown with its previous sprite and text.
            switch (data.secondMissionType)
            {
                case (int)DailyMissionManager.SECOND_MISSION.SEED:
                    seedSprite.gameObject.SetActive(true);
                    notSeedSprite.gameObject.SetActive(false);
                    seedSprite.spriteName = ReferenceBook.GetSeedSpriteName(data.secondMissionTargetNum, "hit");
                    // MakePixelPerfect sizes the sprite to its native pixels, then it is drawn at
                    // 0.4 of that size.
                    seedSprite.MakePixelPerfect();
                    seedSprite.gameObject.transform.localScale = (Vector3.one * 0.4f);
                    secondMissionText.text = "Win with " + ReferenceBook.characterItems[data.secondMissionTargetNum].item_showing_name;
                break;
                
                case (int)DailyMissionManager.SECOND_MISSION.BRUSH:
                    notSeedSprite.gameObject.SetActive(true); 
                    seedSprite.gameObject.SetActive(false);
                    notSeedSprite.spriteName = "day_icon_bg";
                    secondMissionText.text = "Win with " + ReferenceBook.lineItems[data.secondMissionTargetNum].item_showing_name;
                break;
                case (int)DailyMissionManager.SECOND_MISSION.BG:
                    notSeedSprite.gameObject.SetActive(true); 
                    seedSprite.gameObject.SetActive(false);
                    notSeedSprite.spriteName = "day_icon_g";
                    secondMissionText.text = "Win at " + ReferenceBook.bgItems[data.secondMissionTargetNum].item_showing_name;
                break;
            }
        }
        
        
        //세 번째 미션 부분
        if (data.thirdMissionLevelNum == -1)
        {
            // A level number of -1 marks no third mission.
            levelMission.SetActive(false);
        }
        else
        {
            levelMission.SetActive(true);
            levelMissionText.text = "Get 3 stars at level " + data.thirdMissionLevelNum;
        }
        

        
        
        
        
        //코인을 주는 조건
        if (data.isWateringCompleted && data.isSecondMissionComplete && data.isThirdMissionComplete)
        {
            // The coin area appears only when all three missions are done; once the reward is
            // claimed it stays visible but with neither button.
            coinPartBtns.SetActive(true);
            if (data.isRewardReceived)
            {
                getBtn.SetActive(false);
                doubleGetBtn.SetActive(false);
            }
            else
            {
                getCoinText.text = data.reward.ToString();
                // The double button shows twice the base reward, e.g. a reward of 50 shows 50 and
                // 100.
                doubleGetCoinText.text = ((data.reward) * 2).ToString();


                // The double option needs a rewarded video, so without one only the single button
                // shows, moved to the centre.
                if (AdManager.IsPossibleToShowVideo())
                {
                    getBtn.SetActive(true);
                    doubleGetBtn.SetActive(true);
                    getBtn.transform.SetLocalPositionX(-1552f);
                    doubleGetBtn.transform.SetLocalPositionX(1420f);
                }
                else
                {
                    getBtn.SetActive(true);
                    doubleGetBtn.SetActive(false);

                    getBtn.transform.SetLocalPositionX(0);
                }
                
            }
            
        }
        else
        {
            getBtn.SetActive(false);
            doubleGetBtn.SetActive(false);
        }
    }
    

    
    
    
    


    //랜덤시드 지급 설정
    private void SetRandomSeedPanel()
    {
        // The mission list, back button and coin area go away, so the wheel can only be left
        // through its own buttons.
        missionPart.SetActive(false);
        backBtn.SetActive(false);
        coinPartBtns.SetActive(false);
        
        randomSeedPart.SetActive(true);
        seedPanelSideDeco.SetActive(true);
        
        seedShuffler.transform.SetLocalPositionXY(0,  0);
        seedBackLight.SetActive(false);
        
        seedPartBtns.SetActive(true);
        
        oneMoreTimeBtn.SetActive(false);
        seedGetBtn.SetActive(false);
        seedPartBtns.transform.SetLocalPositionXY(0, -45f);
        wheelStartBtn.SetActive(true);
        
        // The name label starts at zero scale; after a spin it grows to 3 to reveal the winner.
        seedNameText.gameObject.transform.SetLocalScaleXY(0, 0);
        
        haveStarted = false;
        // Both flags reset here because an earlier opening may have left a spin finished or taps
        // blocked.
        canBtnPush = true;
        
        //시드를 섞을 준비
        MakeRandomCandidateList();
        // Ten seed objects are shared by the whole spin; those of an earlier opening are destroyed
        // first. They start above the view at seedCreate_startY and fall to seedCreate_endY.
        foreach (GameObject seed in movingSeedList) Destroy(seed);
        movingSeedList.Clear();
        // Instantiate places them in world space at that height; InitMovingSeeds then sets their
        // local height.
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0, seedCreate_startY, 0), Quaternion.identity, seedParentPart.transform));
        
        InitMovingSeeds();
    }
    /// <summary>
    /// Fills the queue by rejection: a random index is drawn and dropped if it is already queued or
    /// its item is on sale, until 20 remain. characterItems must therefore hold at least 20 items
    /// not on sale, or the loop never ends. Random.Range with ints excludes the upper bound, so
    /// every index is valid.
    /// </summary>
    private void MakeRandomCandidateList()
    {
        candidateSeedList.Clear();

        while (candidateSeedList.Count < 20)
        {
            int candidate = Random.Range(0, ReferenceBook.characterItems.Count);
            if (candidateSeedList.Contains(candidate) || ReferenceBook.characterItems[candidate].item_isOnSale)
            {

            }
            else
            {
                candidateSeedList.Enqueue(candidate);
            }
        }
    }
    /// <summary>
    /// Resets the reel: startSeed, the blank placeholder, returns to the origin, and every pooled
    /// seed goes back to the top at startSeed's scale, which also undoes the 9x scale of the last
    /// result seed.
    /// </summary>
    private void InitMovingSeeds()
    {
        startSeed.transform.SetLocalPositionXY(0, 0);
        startSeed.GetComponent<UISprite>().spriteName = "seed_blank" ;
        
        foreach (var seed in movingSeedList)
        {
            seed.transform.SetLocalPositionY( seedCreate_startY);
            seed.transform.localScale = startSeed.transform.localScale;
        }
        
        // After a spin, pooled seeds still show the ids they last carried and the result seed its
        // fail sprite, so all are blanked.
        if (haveStarted)
        {
            foreach (var seed in movingSeedList)
            {
                seed.GetComponent<UISprite>().spriteName = "seed_blank";
            }

            startSeed.GetComponent<UISprite>().spriteName = "seed_blank";
            startSeed.transform.SetLocalPositionY(seedCreate_middleY);
        }
        
        
    }

    public void PushStartBtn()
    {
        wheelStartBtn.SetActive(false);
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        
        // Started by name so the landing callback in CoStartWheel can stop it by the same name;
        // both start in one frame, so workingTime measures time since the spin began.
        StartCoroutine("CheckWorkingTime");
        StartCoroutine(CoStartWheel());
    }

    
    /// <summary>
    /// Drives one spin: the blank startSeed drops out first, then seeds fall one after another,
    /// each taking an id from candidateSeedList, until wheelSpeed reaches 2.8, and the next seed
    /// and id become the result.
    /// </summary>
    private IEnumerator CoStartWheel()
    {
        //<Reference>
        //https://forum.unity.com/threads/lag-does-random-still-have-delay.1076993/
        
        haveStarted = true;
        wheelSpeed = 1;

        startSeed.transform.DOLocalMoveY(seedCreate_endY, wheelSpeed * 0.5f).SetEase(Ease.InOutBack);
        
        
        
        SoundController.Instance.PlaySound(SoundController.Instance.machineHandle);
        
        yield return new WaitForSeconds(wheelSpeed * 0.2f);

        
        //interploate wheel speed
        float wheelSlowStart = Random.Range(1.8f, 2.3f);

        
        // From 1, wheelSpeed is multiplied by 0.85 while above 0.7, giving 0.85, 0.7225, 0.614 and
        // then holding. Once workingTime passes the random 1.8 to 2.3 s point, each step
        // multiplies by 1.2: 0.737, 0.884, 1.061, 1.273, 1.528, 1.834, 2.201, 2.641, 3.169, and
        // the loop ends at 3.169.
        while (wheelSpeed < 2.8f)
        {
            GameObject _seed =  movingSeedList.Dequeue();
            seedNum = candidateSeedList.Dequeue();
            int _seedNum = seedNum;
            _seed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "idle");

            _seed.transform.DOLocalMoveY(seedCreate_endY, wheelSpeed).SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    // The finished seed returns to the top and to the back of the pool, ready for
                    // reuse.
                    _seed.transform.SetLocalPositionY(seedCreate_startY);
                    movingSeedList.Enqueue(_seed);
                    // The id shown on this seed goes back, not the field's later value.
                    candidateSeedList.Enqueue(_seedNum);
                });

            if (workingTime > wheelSlowStart)
            {
                wheelSpeed *= 1.2f;
            }
            else
            {
                if (wheelSpeed > 0.7f)
                {
                    wheelSpeed *= 0.85f;
                }
            }
            
            SoundController.Instance.PlaySound(SoundController.Instance.seedPassing);
            // The next seed starts a quarter of the current fall time later, so several seeds are
            // on the reel at once.
            yield return new WaitForSeconds(wheelSpeed*0.25f);
        }

        // The result seed and its id are taken like the others, but the id is not queued back;
        // MakeRandomCandidateList refills the queue before any re-spin.
        resultSeed = movingSeedList.Dequeue();
        seedNum = candidateSeedList.Dequeue();
        resultSeed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "idle");
        resultSeed.GetComponent<UISprite>().MakePixelPerfect();
        resultSeed.transform.SetLocalScaleXY(9f, 9f);
        
        // The result seed stays at y 0 and is not reset to the start height. InitMovingSeeds puts
        // it back at the top, at the pool's scale, before a re-spin.
        resultSeed.transform.DOLocalMoveY(0f, wheelSpeed * 0.7f).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                movingSeedList.Enqueue(resultSeed);
                SoundController.Instance.PlaySound(SoundController.Instance.tada);
                seedBackLight.SetActive(true);
                // Stops the time counter once the result lands; the next PushStartBtn starts it
                // from 0 again.
                StopCoroutine("CheckWorkingTime");

                // Slides the reel aside, then reveals the won seed's name; seedNum still holds the
                // result id here because nothing dequeues after the loop.
                seedShuffler.transform.DOLocalMoveX(-1350, 1f).OnComplete(() =>
                {
                    seedNameText.text = ReferenceBook.characterItems[seedNum].item_showing_name;
                    
                    seedNameText.gameObject.transform.DOScale(3f, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        avocadoDeco.SetActive(true);
                        avocadoDeco.transform.DOLocalMoveX(1010, 0.5f).SetEase(Ease.OutBack);
                        SoundController.Instance.PlaySound(SoundController.Instance.whistle);
                    });
                    
                    // A re-spin costs a rewarded video, so oneMoreTimeBtn appears only when one
                    // can be shown; otherwise the claim button is centred.
                    if (AdManager.IsPossibleToShowVideo())
                    {
                        seedGetBtn.SetActive(true);
                        oneMoreTimeBtn.SetActive(true);

                        seedGetBtn.transform.SetLocalPositionXY(-1759f, -1799f);
                        oneMoreTimeBtn.transform.SetLocalPositionXY(960, -1799f);
                    }
                    else
                    {
                        seedGetBtn.SetActive(true);
                        
                        seedGetBtn.transform.SetLocalPositionXY(0, -1799f);
                    }
                });
            });

        // Runs while the result seed is still falling, giving one last passing sound.
        yield return new  WaitForSeconds(0.8f);
        SoundController.Instance.PlaySound(SoundController.Instance.seedPassing);
    }
    
    

    //워킹타임 체크 코루틴
    private IEnumerator CheckWorkingTime()
    {
        // Counts frame time from 0 and ends on its own at 6 seconds, past the latest slow-down
        // point of 2.3, so workingTime always passes it.
        workingTime = 0;

        while (workingTime < 6f)
        {
            workingTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }
    
    
    
    
    public void PushGetThisSeedBtn()
    {
        // canBtnPush blocks repeated taps while the grant or the ad re-spin is running. The wheel
        // set-up, the re-spin set-up and a failed ad turn it back on.
        if (!canBtnPush)
        {
            return;
        }
        canBtnPush = false;
        
        StartCoroutine(ShowGettingEffect());
    }

    /// <summary>
    /// Plays the claim effect, then grants the seed: after 1 s the day counter is raised, the won
    /// seed recorded, the reward marked as received and saved, and the manager's box hidden; after
    /// 2 s more the pulse is killed and the popup closes. canBtnPush stays false, so taps come back
    /// only with the next SetRandomSeedPanel.
    /// </summary>
    private IEnumerator ShowGettingEffect()
    {
        seedGetBtn.SetActive(false);
        oneMoreTimeBtn.SetActive(false);
        
        SoundController.Instance.PlaySound(SoundController.Instance.applause);
        seedNameText.text = "I'm yours\nfrom today\uFE0E!";

        Vector3 originScale = seedNameText.gameObject.transform.localScale;
        Sequence seq = DOTween.Sequence();
        seq.Append(seedNameText.gameObject.transform.DOScale((originScale * 0.8f), 0.5f).SetEase(Ease.OutBack));
        seq.Append(seedNameText.gameObject.transform.DOScale(originScale, 0.5f).SetEase(Ease.OutBack));
        // -1 loops the pulse forever, so seq.Kill below is what stops it.
        seq.SetLoops(-1);
        seq.Play();
        
        yield return new WaitForSeconds(1f);
        UpdateMissionRewardGettingDaysCount();
        ReferenceBook.UpdateHavingSeedRecord(seedNum, false);
        data.isRewardReceived = true;
        DataSaver.saveData(data, ReferenceBook.DAILY_MISSION_DATA);
        myManager.dailyMissionBox.SetActive(false);
        
        yield return new WaitForSeconds(2f);
        seq.Kill();
        Close();
    }
    

    public void PushOneMoreTimeBtn()
    {
        if(!canBtnPush) return;  
        canBtnPush = false;

        // A watched ad re-spins; after a failed ad both buttons take taps again.
        AdManager.ShowVideo("ReplaySeedWheelOnDailyMission", success =>
        {
            if (success)
            {
                StartCoroutine(CoReStartWheelSetUp());
            }
            else
            {
                canBtnPush = true;
            }
        });
    }
    private IEnumerator CoReStartWheelSetUp()
    {
        // A fresh set of 20 ids, since the last spin kept its result id out of the queue.
        MakeRandomCandidateList();
        // The old result seed stays at the centre showing the fail sprite until InitMovingSeeds
        // blanks it and moves it back up.
        resultSeed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "fail");
        seedNameText.text = string.Empty;
        seedGetBtn.SetActive(false);
        oneMoreTimeBtn.SetActive(false);
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
        
        avocadoDeco.transform.DOLocalMoveX(2000, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            avocadoDeco.SetActive(false);
        });
        seedShuffler.transform.DOLocalMoveX(0, 0.8f).OnComplete(() =>
        {
            seedBackLight.SetActive(false);
            InitMovingSeeds();
        });
        
        // The one-second wait outlasts the 0.8 s slide, so the reel is reset before the start
        // button returns.
        yield return new WaitForSeconds(1);
        wheelStartBtn.SetActive(true);
        canBtnPush = true;
    }
    
    
    
    
    
    
    
    
    
    //미션 데일리 보상 획득
    public void PushGetBtn()
    {
        // Both buttons go to the coin controller together; this method and PushDoubleGetBtn differ
        // only in the flag passed, false here and true there.
        GameObject[] targetBtns = new GameObject[2];
        targetBtns[0] = getBtn;
        targetBtns[1] = doubleGetBtn;
        
        // The callback runs the same close-out as the seed grant: hide the manager's box, count
        // the claimed day and slide the popup away.
        flyingCoinCotroller.PushGetOnDailyMission(targetBtns, false, () =>
        {
            myManager.dailyMissionBox.SetActive(false);
            UpdateMissionRewardGettingDaysCount();
            Close();
        });
    }

    public void PushDoubleGetBtn()
    {
        GameObject[] targetBtns = new GameObject[2];
        targetBtns[0] = getBtn;
        targetBtns[1] = doubleGetBtn;
        
        flyingCoinCotroller.PushGetOnDailyMission(targetBtns, true, () =>
        {
            myManager.dailyMissionBox.SetActive(false);
            UpdateMissionRewardGettingDaysCount();
            Close();
        });
    }
    
    /// <summary>
    /// Reads the PlayerPrefs counter, 0 when missing, adds one and writes it back; OnEnable
    /// compares it with 7. E.g. 6 becomes 7, so the next completed day shows coins instead of the
    /// wheel.
    /// </summary>
    private void UpdateMissionRewardGettingDaysCount()
    {
        int daysCount = PlayerPrefs.GetInt(ReferenceBook.DAILY_MISSION_DAYS, 0);
        daysCount += 1;
        PlayerPrefs.SetInt(ReferenceBook.DAILY_MISSION_DAYS, daysCount);
    }
}
