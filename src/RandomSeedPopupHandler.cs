/*
 * Runs a slot-machine popup that spins seed sprites past the view, lands on a random character
 * seed, celebrates it and offers play or a retry. Start fills a queue of 30 candidate character
 * indices and a pool of ten seed clones. StartWheel runs CoStartWheel beside CheckWorkingTime,
 * whose elapsed seconds tell the wheel when to slow. Each pass dequeues one pool object and one
 * index, and the tween's completion puts both back, so the two queues act as rings. A retry goes
 * through ShowStartBtnAgain, which rebuilds the candidates and resets the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PriveLio;
using static PriveLio.Context;
using DG.Tweening;
using WellaZo;
using UnityEngine;

public class RandomSeedPopupHandler : MonoBehaviour
{
    
    public GameObject seedPart;
    public GameObject seedParentPart;
    public GameObject startSeed;
    public UILabel resultText;
    public GameObject startBtn;
    public GameObject secondButtonGroup;
    public GameObject playBtn;
    public GameObject bigPlayBtn;
    public GameObject againBtn;
    public GameObject adSignOnAgainBtn;
    public GameObject coinSignOnAgainBtn;
    public GameObject slotHandleUp;
    public GameObject slotHandleDown;
    public GameObject backLight;
    public GameObject twinkleParent;
    public GameObject avocadoBody;
    
    /// <summary>
    /// Seeds enter at local Y 400 and leave at -400. The middle value is never assigned here, so it
    /// stays 0.
    /// </summary>
    private float seedCreate_startY = 400f;
    private float seedCreate_endY = -400f;
    private float seedCreate_middleY;

    private bool haveStarted;

    /// <summary>
    /// Seconds each seed takes to fall, so a smaller value spins faster. The wheel stops once this
    /// reaches 3.
    /// </summary>
    private float wheelSpeed = 1f;

    /// <summary>
    /// Seconds since the spin began. CheckWorkingTime advances it and CoStartWheel reads it.
    /// </summary>
    private float workingTime;

    /// <summary>
    /// Distinct character indices fed to the wheel. Each is dequeued for one pass and re-enqueued
    /// when that seed's fall finishes.
    /// </summary>
    private Queue<int> candidateSeedList = new Queue<int>();
    /// <summary>
    /// The ten seed clones from Start, recycled the same way as the candidate indices.
    /// </summary>
    private Queue<GameObject> movingSeedList = new Queue<GameObject>();

    private int seedNum;

    private GameObject resultSeed;

    void Start()
    {
        if(AdManager.BannerInst.IsVisible)
        {
            AdManager.HideBanner();
        }
        
        haveStarted = false;

        MakeRandomCandidateList();
        
        // The clones start above the view at Y 500, and InitMovingSeeds moves them to the start
        // row right after.
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        movingSeedList.Enqueue(Instantiate(startSeed, new Vector3(0,500,0), Quaternion.identity, seedParentPart.transform));
        
        InitMovingSeeds();
    }

    void MakeRandomCandidateList()
    {
        candidateSeedList.Clear();
        
        // Draws that are rejected are simply retried, so this needs at least 30 eligible indices
        // in characterItems to finish.
        while(candidateSeedList.Count < 30)
        {
            // The int overload of Random.Range excludes the maximum, so candidate falls in 0 to
            // Count - 1.
            int candidate = UnityEngine.Random.Range(0, ReferenceBook.characterItems.Count);
            
            // Skips repeats, indices listed in nonRandomSeedTarget, and the seed in
            // GameManager.seedInfo.
            if(candidateSeedList.Contains(candidate) || ReferenceBook.nonRandomSeedTarget.Contains(candidate) || candidate == GameManager.seedInfo.item_num)
            {
                continue;
            }

            candidateSeedList.Enqueue(candidate);
        }
    }

    public void StartWheel()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1);
        startBtn.transform.DOLocalMoveY(-800, 1);
		
        // Started by name so the result callback in CoStartWheel can stop it by the same string.
        StartCoroutine("CheckWorkingTime");
        StartCoroutine(CoStartWheel());
    }

    /// <summary>
    /// Resets every pooled seed to the top row and the pool's scale. After the first spin, sprites
    /// are blanked so faces from the last spin do not flash.
    /// </summary>
    void InitMovingSeeds()
    {
        foreach (var item in movingSeedList)
        {
            item.transform.SetLocalPositionY(seedCreate_startY);
            item.transform.localScale = startSeed.transform.localScale;
        }

        // Only blanks sprites after a spin. On the first call the pool keeps the sprite it was
        // cloned with.
        if (haveStarted)
        {
            foreach (var item in movingSeedList)
            {
                item.GetComponent<UISprite>().spriteName = "seed_blank";
            }
            startSeed.GetComponent<UISprite>().spriteName = "seed_blank";
            startSeed.transform.SetLocalPositionY(seedCreate_middleY);
        }
    }

    IEnumerator CoStartWheel()
    {
        haveStarted = true;
        wheelSpeed = 1f;

        // 처음은 무조건 시작종자
        startSeed.transform.DOLocalMoveY(seedCreate_endY, wheelSpeed * 0.5f).SetEase(Ease.InOutBack);
        // this is initial SE
        SoundController.Instance.PlaySound(SoundController.Instance.machineHandle, true, 1);
        slotHandleDown.SetActive(true);
        slotHandleUp.SetActive(false);

        // Holds the handle down for 0.2 s before snapping it back up.
        yield return new WaitForSeconds(wheelSpeed * 0.2f);

		slotHandleDown.SetActive(false);
        slotHandleUp.SetActive(true);

        // The spin slows down once workingTime passes this random point between 1.8 and 2.3
        // seconds.
        float wheelSlowStart = UnityEngine.Random.Range(1.8f, 2.3f);

        // Trace: speed goes 1 → 0.85 → 0.72 → 0.61 and stays there, because 0.61 is not above 0.7.
        // After the threshold it grows ×1.2 each pass: 0.74, 0.88, 1.06, 1.27, 1.53, 1.83, 2.2,
        // 2.64, then 3.17, which ends the loop.
        while (wheelSpeed < 3)
        {
            var movingSeed = movingSeedList.Dequeue();
            seedNum = candidateSeedList.Dequeue();
            // Local copy for the callback below, because the seedNum field is overwritten on the
            // next pass before this tween completes.
            int movingSeedNum = seedNum;

            movingSeed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "idle");

            movingSeed.transform.DOLocalMoveY(seedCreate_endY, wheelSpeed).SetEase(Ease.OutBack).OnComplete(
                () =>
                {
                    movingSeed.transform.SetLocalPositionY(seedCreate_startY);
                    movingSeedList.Enqueue(movingSeed);
                    candidateSeedList.Enqueue(movingSeedNum);
                });
            if (workingTime > wheelSlowStart)
            {
                wheelSpeed *= 1.2f;
            }
            else if(wheelSpeed > 0.7f)
            {
                wheelSpeed *= 0.85f;
            }

            SoundController.Instance.PlaySound(SoundController.Instance.seedPassing, true, 1);
            // The gap between passes is a quarter of the fall time, so several seeds are in flight
            // at once.
            yield return new WaitForSeconds(wheelSpeed * 0.25f);
        }

        // The seed after the last pass becomes the result. It is enlarged to 2.2 and stops at Y 0
        // instead of falling out.
        resultSeed = movingSeedList.Dequeue();
        seedNum = candidateSeedList.Dequeue();
        resultSeed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "idle");
        resultSeed.GetComponent<UISprite>().MakePixelPerfect();
        resultSeed.transform.SetLocalScaleXY(2.2f, 2.2f);

        resultSeed.transform.DOLocalMoveY(0, wheelSpeed * 0.7f).SetEase(Ease.OutBack).OnComplete(
            () =>
            {
                // Returned to the pool so it stays at ten clones for the next spin.
                movingSeedList.Enqueue(resultSeed);
                StartCoroutine(SeedGettingEffect());

                // Stops the timer so workingTime keeps its final value until the next spin resets
                // it.
                StopCoroutine("CheckWorkingTime");
                resultText.text = ReferenceBook.characterItems[seedNum].item_showing_name;
                seedPart.transform.DOLocalMoveY(72, 1f).OnComplete(
                    () =>
                    {
                        resultText.gameObject.transform.DOLocalMoveY(17, 0.5f);
                    });
                
               
            });
        
        // Plays one more passing sound 0.8 s in, while the result is still settling.
        yield return new WaitForSeconds(0.8f);
        SoundController.Instance.PlaySound(SoundController.Instance.seedPassing, true, 1);
    }

    // 이동하는 슬롯 씬 체크 코루틴
    IEnumerator CheckWorkingTime()
    {
        workingTime = 0f;

        // Counts up to 6 s, well past the latest slowdown point of 2.3 s. It adds deltaTime once
        // per frame.
        while (workingTime < 6)
        {
            workingTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator SeedGettingEffect()
    {
        // The won character plays as a free trial.
        Director.currentFreeType = Director.FREE_TRY_TYPE.CHARACTER;
        Director.Instance.freeTrialItemIndex = seedNum;
        Director.Instance.freeTrialTimes = 0;

        SoundController.Instance.PlaySound(SoundController.Instance.tada, true, 1);
        SoundController.Instance.PlaySound(SoundController.Instance.applause, true, 1);

        backLight.SetActive(true);

        // Turns on the twinkle children one at a time, 0.05 s apart.
        foreach (Transform item in twinkleParent.transform)
        {
            item.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
		
        yield return new WaitForSeconds(0.2f);
		
        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);

        // Slides the avocado in, then pops each child from scale 0 to 1 with a whistle.
        avocadoBody.transform.DOLocalMoveX(-522, 0.5f).SetEase(Ease.OutBack).OnComplete(
            ()=>
            {
                foreach (Transform item in avocadoBody.transform)
                {
                    item.gameObject.transform.localScale = Vector3.zero;
                    item.gameObject.SetActive(true);
                    
                    SoundController.Instance.PlaySound(SoundController.Instance.whistle, true, 1);
                    
                    // This callback fires once per child; only the first child's sets up the buttons.
                    item.gameObject.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(
                        () =>
                        {
                            if (item == avocadoBody.transform.GetChild(0))
                                SetSecondBtnGroup();
                        });
                }
            });
    }

    void SetSecondBtnGroup()
    {
        secondButtonGroup.SetActive(true);
        playBtn.GetComponent<Collider>().enabled = true;
        againBtn.GetComponent<Collider>().enabled = true;

        Sequence seq = DOTween.Sequence();

        // The retry is offered with an ad sign when a video can show, with a coin sign when there
        // are at least 30 coins, and not at all otherwise, where only the big play button appears.
        if (AdManager.IsPossibleToShowVideo())
        {
            adSignOnAgainBtn.SetActive(true);
            coinSignOnAgainBtn.SetActive(false);
            
            // The play button rises at once and the again button 0.3 s later.
            seq.Insert(0, playBtn.transform.DOLocalMoveY(-411, 0.6f).SetEase(Ease.OutBack).OnStart(
                () =>
                {
                    SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
                })
            );
            seq.Insert(0.3f, againBtn.transform.DOLocalMoveY(-405, 0.6f).SetEase(Ease.OutBack).
                OnStart(
                    () =>
                    {
                        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
                    }));
        }
        else if (ReferenceBook.CoinInt >= 30)
        {
            adSignOnAgainBtn.SetActive(false);
            coinSignOnAgainBtn.SetActive(true);
            
            seq.Insert(0, playBtn.transform.DOLocalMoveY(-411, 0.6f).SetEase(Ease.OutBack).OnStart(
                () =>
                {
                    SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
                })
            );
            seq.Insert(0.3f, againBtn.transform.DOLocalMoveY(-405, 0.6f).SetEase(Ease.OutBack).
                OnStart(
                    () =>
                    {
                        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
                    }));
        }
        else
        {
            seq.Insert(0, bigPlayBtn.transform.DOLocalMoveY(-411, 0.6f).SetEase(Ease.OutBack).OnStart(
                () =>
                {
                    SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
                }));
        }
        
        seq.Play();
    }

    public void PlayNextLevel()
    {
        // Stores a time 190 seconds from now as a DateTime string in PlayerPrefs, then logs the
        // pick and loads the next level.
        string date = DateTime.Now.AddSeconds(190).ToString();
        PlayerPrefs.SetString(ReferenceBook.RANDOM_SEED_ENDTIME, date);
        DWATTHelper.logEvent("RandomSeedPlay", GameManager.levelLoaded, seedNum);
        GameplayUIManager.Instance.NextLevel();
    }

    public void PushAgainBtn()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button, true, 1);
        
        // Which sign SetSecondBtnGroup turned on decides whether the retry costs a video or coins.
        if (adSignOnAgainBtn.activeSelf)
        {
            DWATTHelper.logEvent("RandomSeedAgain", GameManager.levelLoaded, seedNum, "Video");
            AdManager.ShowVideo("RandomSeedAgain",
                (success) =>
                {
                    if (success)
                    {
                        StartCoroutine(ShowStartBtnAgain());
                    }
                    else
                    {
                        // If the video fails, both small buttons drop away and only the big play
                        // button is left, so the retry is gone.
                        againBtn.transform.SetLocalPositionY(-700);
                        playBtn.transform.SetLocalPositionY(-700);
                        bigPlayBtn.transform.SetLocalPositionY(-411);
                    }
                }, 0);
        }
        else
        {
            DWATTHelper.logEvent("RandomSeedAgain", GameManager.levelLoaded, seedNum, "Coin" );
            // Passes 30 to UpdateCoinRecord, the same amount SetSecondBtnGroup requires to offer
            // the coin retry.
            ReferenceBook.UpdateCoinRecord(30, true);
            StartCoroutine(ShowStartBtnAgain());
        }
    }

    private IEnumerator ShowStartBtnAgain()
    {
        // Draws fresh candidates. The seed just won can come up again, since only
        // GameManager.seedInfo.item_num is excluded.
        MakeRandomCandidateList();
        
        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
        
        // 스타팅으로 다시하기 이후 버튼 클릭 방지
        playBtn.GetComponent<Collider>().enabled = false;
        // Colliders stay off until SetSecondBtnGroup turns them on after the next spin.
        againBtn.GetComponent<Collider>().enabled = false;
        playBtn.transform.DOLocalMoveY(-700, 0.5f);
        againBtn.transform.DOLocalMoveY(-700, 0.5f);
        
        yield return new WaitForSeconds(0.3f);
        
        backLight.SetActive(false);
        // Switches the result seed to its "fail" sprite for this index while the popup resets.
        resultSeed.GetComponent<UISprite>().spriteName = ReferenceBook.GetSeedSpriteName(seedNum, "fail");
        resultText.transform.DOLocalMoveY(228, 0.5f);

        foreach (Transform item in avocadoBody.transform)
        {
            item.gameObject.transform.localScale = Vector3.zero;
            item.gameObject.SetActive(false);
        }
        
        // Slides the avocado back to its resting X with its children hidden and scaled to zero.
        avocadoBody.transform.DOLocalMoveX(-338, 0.6f);
        
        foreach (Transform item in twinkleParent.transform)
        {
            item.gameObject.SetActive(false);
        }

        
        yield return new WaitForSeconds(0.4f);
        
        seedPart.transform.DOLocalMoveY(0, 0.6f).OnComplete(() =>
        {
            // Reset waits until seedPart is back at Y 0. Because haveStarted is now true, this
            // also blanks the sprites.
            InitMovingSeeds();
        });

        yield return new WaitForSeconds(0.4f);

        SoundController.Instance.PlaySound(SoundController.Instance.popup, true, 1);
        // Brings the start button back up so StartWheel can run another spin.
        startBtn.transform.DOLocalMoveY(-417, 0.5f).SetEase(Ease.OutBack);
    }
}
