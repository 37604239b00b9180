/*
 * Runs the pot-growing tab. The player gets a pot by watching an ad, by paying 100 coins, or for
 * free during the intro. Each 12-hour stage can be shortened with ads or coins, watering advances
 * a level, and the last stage yields a random seed character. All progress lives in the
 * growingData field, which is saved through DataSaver after most changes and reloaded in Init, so
 * the popup can be closed and reopened mid-stage. ShowGrowingPot rebuilds the pot for the current
 * level, sets levelCompleteTime and picks the bottom buttons through SetButtonActive. UpdateTimer
 * and Update both read levelCompleteTime, for the countdown and the coin price.
 */
using WellaZo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PriveLio;
using static PriveLio.Context;
using System;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GrowingPopupHandler : MonoBehaviour
{

    // 화분키우기 시작 전 or 끝난 후
    public GameObject beforeGrowingPanel;

    // 화분키우는 중
    public GameObject afterGrowingPanel;
    /// <summary>
    /// The pot object spawned from growingTrees for the current level; ShowGrowingPot replaces it
    /// and PushGetButton destroys it.
    /// </summary>
    [HideInInspector]
    public GameObject growingTree;
    /// <summary>
    /// In-memory pot state, shared by every handler here; Init must have loaded or created it
    /// before any button handler reads it.
    /// </summary>
    GrowingData growingData;

    [Header("화분 하단 버튼 부분")]
    public UILabel remainTimeTextOnAdBtn;
    public UILabel remainTimeTextOnCoinBtn;
    public GameObject adVideoButton;
    public GameObject coinUseButton;
    public UILabel coinUseLabel;
    public GameObject wateringButton;
    public GameObject getButton;

    /// <summary>
    /// Gold pots use index = growingLevel, regular pots use growingLevel + 3, and index 7 is the
    /// final stage for both types.
    /// </summary>
    public GameObject[] growingTrees;

    [Header("화분관련 이펙트")]
    public GameObject wateringEffect;   //물 줄때 이펙트
    public GameObject potFallingEffect; // 화분 내려오는 이펙트

    [Header("돈쓰는 팝업 부분")]
    public GameObject areYouSurePanel;

    // 팝업 움직임용
    public GameObject areYouSureMovePart;
    public UILabel areYouSureTimePrice;

    [Header("시드 공개 부분")]
    public GameObject resultEffect;
    public ParticleSystem resultPang;
    public UI2DSprite resultSeed;
    public UILabel resultRibbon;

    [Header("워터링 버튼 / 겟 버튼에 손가락")]
    public GameObject fingerOnWateringBtn;
    public GameObject fingerOnGetBtn;

    [Header("동전사용확인팝업 클릭쉴드")]
    public UIButton areyouSureClickShield;

    /// <summary>
    /// Moment the current stage ends, computed in ShowGrowingPot and read each frame by Update and
    /// each second by UpdateTimer.
    /// </summary>
    DateTime levelCompleteTime;
    /// <summary>
    /// Coin cost of skipping the stage, recalculated by Update while the coin button is visible and
    /// charged by UseCoin.
    /// </summary>
    int timePrice;

    public void Init()
    {
        // 씬 시작해서 폐기물 버리고 오는 연출 중일 때
        if (Director.Instance.isFreePotGivingTime)
        {
            // GiveFreePot builds and saves its own data, so the saved data is not loaded on this
            // path.
            GiveFreePot();
            return;
        }

        growingData = DataSaver.loadData<GrowingData>(ReferenceBook.GROWING_DATA_NAME);
        // No save exists on the first visit, so a default is written for later loads to find.
        if (growingData == null)
        {
            growingData = new GrowingData();
            DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);
        }

        // 키우는 중인 화분이 있으면
        if (growingData.isGrowing)
        {
            ShowGrowingPot(false, false);
        }

        // 화분 키우는 중이 아니면 생성 버튼 보여줌
        else
        {
            beforeGrowingPanel.SetActive(true);
            afterGrowingPanel.SetActive(false);
        }

        // Placeholders; a running UpdateTimer overwrites whichever label it targets on its next
        // tick.
        remainTimeTextOnAdBtn.text = "??:??:??";
        remainTimeTextOnCoinBtn.text = "??:??:??";

        potFallingEffect.SetActive(false);
    }

    // 처음 시작할 때 폐기물만 버려진 상태에서
    // 화분만 분갈이 완료된 상태로 제공
    void GiveFreePot()
    {
        growingData = new GrowingData(true);

        growingData.isGoldPot = true;
        // 이런식으로 12시간전 분갈이 시작한 것처럼 만들어주면
        // 광고 실행버튼이나 코인 실행버튼을 누르는 즉시
        // 분갈이 완료가 발동
        growingData.growingStartTime = DateTime.Now.AddHours(-12).ToString();

        DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);
        ShowGrowingPot(true, false);

        PlayerPrefsX.SetBool(ReferenceBook.DID_SEE_POT_POPUP, true);
    }

    // 광고 시청 후 화분 만들기
    public void PushMakingPotAdBtn()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        // Only a successful ad replaces the data; on failure the current state stays as it was.
        AdManager.ShowVideo("MakingPot", (success) =>
        {
            if (success)
            {
                // ShowGrowingPot saves this fresh data and drops the pot whose type matches its
                // isGoldPot.
                growingData = new GrowingData(false);
                ShowGrowingPot(true, false);
            }
        }, 0);
    }

    // 코인으로 화분 만들기
    public void PushMakePotBtnUsingCoin()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);

        // 코인이 모자르다
        if (ReferenceBook.CoinInt < 100)
        {
            NotEnoughCoinPopupHandler.Instance.TurnOn();
            return;
        }

        GrowingPopupParentHandler.Instance.UpdateCoin(100);
        growingData = new GrowingData(true);
        ShowGrowingPot(true, false);
    }

    // 시간단축 (광고)
    public void PushAdWatctBtnToShortenGrowingTime()
    {
        // At most two ad shortcuts per stage; AfterWateringEffect resets the count.
        if (growingData.adWatchingTimes >= 2)
            return;

        SoundController.Instance.PlaySound(SoundController.Instance.button);
        AdManager.ShowVideo("ShortenGrowingTime", (success) =>
        {
            if (success)
            {
                // Each watch removes 2 hours from the stage, so two watches turn 12 hours into 8.
                growingData.adWatchingTimes++;
                NotifyingCenter.RegisterGrowingSeedAlarm(growingData.adWatchingTimes);

                // Saving and recalculating here means that after the second watch adWatchingTimes
                // is 2, and the coin button replaces the ad button.
                ShowGrowingPot();
            }
        }, 0);
    }

    // 코인결제로 시간 단축
    public void PushUseCoinForTime()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);

        // 코인이 모자르다
        if (ReferenceBook.CoinInt < timePrice)
        {
            NotEnoughCoinPopupHandler.Instance.TurnOn();
            return;
        }

        // 코인이 충분하다
        // 코인 사용하기로 시간 단축 팝업 출력
        else
        {
            areYouSurePanel.SetActive(true);
            areYouSureTimePrice.text = timePrice.ToString();

            SoundController.Instance.PlaySound(SoundController.Instance.popup);
            areYouSureMovePart.transform.DOLocalMoveY(0f, 0.7f).SetEase(Ease.OutBack);

            // Clears the shield's tweenTarget so pressing it does not tint any object.
            areyouSureClickShield.tweenTarget = null;
        }
    }

    // "코인을 사용해 시간을 단축해요" 팝업의 사용하기 버튼
    public void UseCoin()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);

        // Charges the timePrice that Update last computed while the coin button was shown.
        GrowingPopupParentHandler.Instance.UpdateCoin(timePrice);

        areYouSureMovePart.transform.DOLocalMoveY(5000f, 0.7f).OnComplete(() =>
        {
            areYouSurePanel.SetActive(false);
            // The stage start is not moved; SetButtonActive saves havingWater = 1, which pulls the
            // computed end time 12 hours earlier, so a reopened popup still shows the watering
            // button.
            StartCoroutine(SetButtonActive(false, false, true, false));
        });
    }

    public void CancelUsingCoin()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);
        // The panel is hidden at once, and the tween parks the moving part at 5000 so the next
        // open slides in from there.
        areYouSureMovePart.transform.DOLocalMoveY(5000f, 0.7f);
        areYouSurePanel.SetActive(false);
    }

    // 시간단축 완료 --> 물주기 가능하게
    public void Watering()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.button);

        wateringButton.SetActive(false);
        wateringEffect.SetActive(true);

        SoundController.Instance.PlaySound(SoundController.Instance.watering);
        wateringEffect.transform.GetComponentInChildren<UIButton>().tweenTarget = null;

        growingData.havingWater = 1;
        DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);

        // Watering counts for today's daily mission.
        DailyMissionData missionData = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        // Counts only when mission data exists and is dated today.
        if (missionData != null && missionData.missionDate.Date == DateTime.Now.Date)
        {
            missionData.isWateringCompleted = true;
            DataSaver.saveData<DailyMissionData>(missionData, ReferenceBook.DAILY_MISSION_DATA);
        }

        // The 2.5 second delay lets the watering effect play before the level changes; Invoke
        // finds the method by its string name, so renaming AfterWateringEffect silently stops the
        // level-up.
        Invoke("AfterWateringEffect", 2.5f);
    }

    void AfterWateringEffect()
    {
        wateringEffect.SetActive(false);

        // Starts the next stage: one level up, ad count cleared, and a full 12 hours from now.
        growingData.growingLevel++;
        growingData.adWatchingTimes = 0;
        growingData.growingStartTime = DateTime.Now.ToString();
        NotifyingCenter.RegisterGrowingSeedAlarm(0);

        // isAfterWater turns on the level-up fireworks and, below the last level, resets
        // havingWater so the new stage's 12 hours are not cancelled.
        ShowGrowingPot(false, true);
    }

    // 분갈이 완료 --> 가질 수 있는 시드 획득
    public void PushGetButton()
    {

        SoundController.Instance.PlaySound(SoundController.Instance.get_new_seed_from_pot);
        wateringButton.SetActive(false);
        getButton.SetActive(false);

        // Only the saved copy is reset; the growingData field still holds the finished pot, and
        // GetNewSeed reads its isGoldPot.
        DataSaver.saveData<GrowingData>(new GrowingData(), ReferenceBook.GROWING_DATA_NAME);
        if (Director.Instance.isFreePotGivingTime)
        {
            Director.Instance.isFreePotGivingTime = false;
        }

        NotifyingCenter.UnRegisterGrowing();

        StartCoroutine(GetNewSeed());

        // The pot is removed immediately while GetNewSeed's reveal effect plays on top.
        Destroy(growingTree);

    }

    void ShowGrowingPot(bool isNew = false, bool isAfterWater = false)
    {
        // Saving first means every caller's changes are persisted before the state is read below.
        DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);

        beforeGrowingPanel.SetActive(false);
        afterGrowingPanel.SetActive(true);

        if (growingTree != null)
            Destroy(growingTree.gameObject);

        // 새 화분이 떨어지는 연출
        if (isNew)
        {
            // A new pot always starts at index 0 (gold) or 3 (regular), the first stage of its
            // type.
            if (growingData.isGoldPot)
            {
                growingTree = Instantiate(growingTrees[0], gameObject.transform);
            }
            else
            {
                growingTree = Instantiate(growingTrees[3], gameObject.transform);
            }

            // Starts the pot far above its resting height of -728 so it drops into view.
            growingTree.transform.SetLocalPositionY(4300f);

            Sequence sequence = DOTween.Sequence();
            // The drop takes 0.8 s with an accelerating ease, and the landing sound plays when it
            // ends.
            sequence.Insert(0f, growingTree.transform.DOLocalMoveY(-728f, 0.8f).SetEase(Ease.InQuart).OnComplete(() =>
            {
                SoundController.Instance.PlaySound(SoundController.Instance.new_Pot);
            }));
            // After landing, the pot wobbles 10, -10, 5, -5 and back to 0 degrees, settling by 1.6
            // s.
            sequence.Insert(0.8f, growingTree.transform.DORotate(new Vector3(0f, 0f, 10f), 0.2f).OnStart(() =>
            {
                potFallingEffect.SetActive(true);
            }));
            sequence.Insert(1f, growingTree.transform.DORotate(new Vector3(0f, 0f, -10f), 0.2f));
            sequence.Insert(1.2f, growingTree.transform.DORotate(new Vector3(0f, 0f, 5f), 0.15f));
            sequence.Insert(1.35f, growingTree.transform.DORotate(new Vector3(0f, 0f, -5f), 0.15f));
            sequence.Insert(1.5f, growingTree.transform.DORotate(new Vector3(0f, 0f, 0f), 0.1f));
            sequence.Play();

            NotifyingCenter.RegisterGrowingSeedAlarm(0);
        }

        // 마지막 단계 화분
        else if (isLastLevelEnd() || Director.Instance.isFreePotGivingTime)
        {
            growingTree = Instantiate(growingTrees[7], gameObject.transform);

            // 이 객체는 물 줄 때만 활성화되는 폭죽 파티클을 나타내기 위해 사용 중
            if (isAfterWater)
            {
                growingTree.transform.FindChildObjectsWithTag("Effect")[0].SetActive(true);
                SoundController.Instance.PlaySound(SoundController.Instance.pot_Upgrade);
            }

            if (Director.Instance.isFreePotGivingTime)
            {
                // A free pot is forced to level 7 with a start 12 hours ago, so the check below
                // shows the ribbon and the get button.
                growingData.growingStartTime = DateTime.Now.AddHours(-12).ToString();
                growingData.growingLevel = 7;
                DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);
            }
        }

        else
        {
            if (growingData.isGoldPot)
            {
                // For example, a gold pot at level 2 uses index 2, while a regular pot at level 2
                // uses index 5.
                growingTree = Instantiate(growingTrees[growingData.growingLevel], gameObject.transform);
            }
            else
            {
                growingTree = Instantiate(growingTrees[growingData.growingLevel + 3], gameObject.transform);
            }

            // 이 객체는 물 줄 때만 활성화되는 폭죽 파티클을 나타내기 위해 사용 중
            if (isAfterWater)
            {
                growingTree.transform.FindChildObjectsWithTag("Effect")[0].SetActive(true);
                SoundController.Instance.PlaySound(SoundController.Instance.pot_Upgrade);

                growingData.havingWater = 0;
                DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);
            }
        }

        // 시드단계 진행중
        if (growingData.isGoldPot && growingData.growingLevel < 7 || !growingData.isGoldPot && growingData.growingLevel < 5)
        {
            DateTime dateTime;
            // If parsing fails, dateTime stays DateTime.MinValue and the stage counts as already
            // finished.
            DateTime.TryParse(growingData.growingStartTime, out dateTime);

            // Hours left = 12 - 2 per ad - 12 if watered. For example, a start at 09:00 with one
            // ad ends at 19:00; with havingWater 1 it ends at 07:00, which is already past.
            levelCompleteTime = dateTime.AddHours(12 - growingData.adWatchingTimes * 2 - growingData.havingWater * 12);

            if (System.DateTime.Now > levelCompleteTime)
            {
                // UpdateTimer is started by name elsewhere, so this name-based stop can end it.
                StopCoroutine("UpdateTimer");
                StartCoroutine(SetButtonActive(false, false, true, false, isNew));
            }

            else
            {
                StartCoroutine("UpdateTimer");

                // 하루에 두 번 광고 시청이 다 끝난 상태
                if (growingData.adWatchingTimes > 1)
                {
                    StartCoroutine(SetButtonActive(false, true, false, false, isNew));
                }

                // 광고 시청 버튼 보여줌
                else
                {
                    StartCoroutine(SetButtonActive(true, false, false, false, isNew));
                }
            }
        }

        // 화분 다 키워짐
        else
        {
            // 리본 노출
            growingTree.transform.FindChildObjectsWithTag("GrownUpRibbon")[0].SetActive(true);
            // A grown pot shows its ribbon and offers only the get button.
            SoundController.Instance.PlaySound(SoundController.Instance.showFlag_when_new_seed);

            StartCoroutine(SetButtonActive(false, false, false, true, isNew));
        }
    }

    // 각 버튼을 정해진 시간에 정해진 순서로 On/Off 시키는 코루틴 함수
    IEnumerator SetButtonActive(bool adBtn, bool coinUseBtn, bool wateringBtn, bool getBtn, bool isNew = false)
    {
        // 화분 키우기 시작 할 때 나타나는 연출 대기
        if (isNew)
        {
           // The 1.5 s wait lets the drop animation land before the buttons appear.
           yield return new WaitForSeconds(1.5f);
        }

        adVideoButton.SetActive(adBtn);
        wateringButton.SetActive(wateringBtn);
        coinUseButton.SetActive(coinUseBtn);
        getButton.SetActive(getBtn);

        if (wateringBtn)
        {
            // Saving havingWater = 1 makes ShowGrowingPot's formula subtract 12 hours, so a reload
            // also lands in the finished-stage branch.
            growingData.havingWater = 1;
            DataSaver.saveData<GrowingData>(growingData, ReferenceBook.GROWING_DATA_NAME);

            if (Director.Instance.isFreePotGivingTime)
            {
                // The pointing finger guides the player only during the free-pot intro.
                fingerOnWateringBtn.SetActive(true);
            }
            else
            {
                fingerOnWateringBtn.SetActive(false);
            }
        }

        if (getBtn && Director.Instance.isFreePotGivingTime)
        {
            fingerOnGetBtn.SetActive(true);
        }

        // 광고를 볼 수 없으면 코인 시간단축 버튼을 활성화
        if (adBtn && !AdManager.IsPossibleToShowVideo())
        {
            // When no ad video can be shown, the coin shortcut takes the ad button's place.
            adVideoButton.SetActive(false);
            coinUseButton.SetActive(true); //코인 시간단축 버튼
            // With the ad button now inactive, the timer writes to the coin button's label.
            StartCoroutine("UpdateTimer");
        }
    }

    void Update()
    {
        // The price is refreshed every frame, but only while the coin shortcut is visible.
        if (coinUseButton.activeSelf)
        {
            TimeSpan timespan = levelCompleteTime - DateTime.Now;

            // The price is 0.17 coins per remaining minute, truncated; for example, 5 hours (300
            // minutes) costs 51.
            timePrice = (int)(timespan.TotalMinutes * 0.17f);

            // The caps affect only the top of the 11th and 7th hours. For example, 11:59 left
            // gives 719 × 0.17 = 122, which becomes 120, and 7:59 left gives 81, which becomes 80.
            if (timespan.Hours == 11 && timePrice > 120)
            {
                timePrice = 120;
            }

            if (timespan.Hours == 7 && timePrice > 80)
            {
                timePrice = 80;
            }

            // The minimum is 1, including when the end time has already passed and the span is
            // negative.
            if (timePrice < 1)
            {
                timePrice = 1;
            }

            coinUseLabel.text = timePrice.ToString();
        }
    }

    IEnumerator UpdateTimer()
    {
        bool isCounting = true;

        while (isCounting)
        {
            // Clamped so a passed end time reads zero instead of a negative time.
            TimeSpan remainTime = levelCompleteTime - DateTime.Now;
            if (remainTime < TimeSpan.Zero)
            {
                remainTime = TimeSpan.Zero;
            }
            // Uses the Hours component, which is enough because a stage lasts at most 12 hours.
            string txt = string.Format("{0:00}:{1:00}:{2:00}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            if (adVideoButton.activeSelf)
            {
                remainTimeTextOnAdBtn.text = txt;
            }
            else
            {
                remainTimeTextOnCoinBtn.text = txt;
            }

            // 남은 시간이 0이 되어 물주기 버튼을 누를 수 있을 때
            if (txt.Equals("00:00:00"))
            {
                // 마지막 레벨이면 물 필요없이 즉시 획득이 가능하므로
                if (isLastLevelEnd())
                {
                    StartCoroutine(SetButtonActive(false, false, false, true));
                }

                // 마지막 레벨이 아니면 물주기 버튼을 켜줌
                else
                {
                    StartCoroutine(SetButtonActive(false, false, true, false));
                }

                // Ends the loop after one switch, so the buttons are not reset again every second.
                isCounting = false;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    bool isLastLevelEnd()
    {
        // Guards calls made before Init has loaded the data.
        if (growingData == null)
            return false;

        return growingData.isGoldPot && growingData.growingLevel == 7 ||
            !growingData.isGoldPot && growingData.growingLevel == 5;
    }


 // -------------------------------------------------------
    // 새 생 성 파 트

    IEnumerator GetNewSeed()
    {
        // 판매용이 아니고 화분 등급이 맞는 시드만 모은다.
        List<Item> giveableSeeds = new List<Item>();
        // Seeds are offered only if they are not on sale and match the pot type: gold items for a
        // gold pot, and non-gold items otherwise.
        foreach (Item item in ReferenceBook.characterItems)
        {
            if (!item.item_isOnSale)
            {
                if (growingData.isGoldPot)
                {
                    if (item.item_isGoldPot)
                    {
                        giveableSeeds.Add(item);
                    }
                }
                else if (!item.item_isGoldPot)
                {
                    giveableSeeds.Add(item);
                }
            }
        }

        // 보유 중인 캐릭터
        bool[] havingSeed = PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 100);

        // Counts how many offered seeds are already owned; this drives the redraw rule below.
        int seedNumIhave = 0;
        foreach (Item item in giveableSeeds)
        {
            if (havingSeed[item.item_num])
            {
                seedNumIhave++;
            }
        }

        // 보유하지 않은 시드를 우선으로 뽑는다.
        // 8개 이상 보유 중이면 보유한 시드도 줄 수 있다.
        int givingSeedNum;
        // Redraws until an unowned seed comes up. With fewer than 8 owned, owned picks are
        // rejected unless every giveable seed is already owned. An empty list throws.
        while (true)
        {
            // The upper bound is exclusive, so any index in the list can be drawn. For example,
            // with 3 of 10 owned, only the 7 unowned seeds can come out.
            int randIndex = Random.Range(0, giveableSeeds.Count);
            Item pickedSeed = giveableSeeds[randIndex];

            if (havingSeed[pickedSeed.item_num])
            {
                if (seedNumIhave >= 8 || seedNumIhave == giveableSeeds.Count)
                {
                    givingSeedNum = pickedSeed.item_num;
                    break;
                }
                continue;
            }

            givingSeedNum = pickedSeed.item_num;
            break;
        }

        // 화분 재배 완료 카운트
        int growingTimes = PlayerPrefs.GetInt(ReferenceBook.GROWING_TIMES, 0);
        // Lifetime count of finished pots, logged along with the pot type.
        growingTimes++;
        PlayerPrefs.SetInt(ReferenceBook.GROWING_TIMES, growingTimes);
        DWATTHelper.logEvent("SeedPotComplete", growingData.isGoldPot, growingTimes);

        resultEffect.SetActive(true);
        resultPang.Play();

        // Indexes characterItems by item_num, so this relies on each item's item_num matching its
        // position in that list.
        resultRibbon.text = ReferenceBook.characterItems[givingSeedNum].item_showing_name;
        resultSeed.sprite2D = ReferenceBook.getSeedFaceSprite(givingSeedNum, "hit");

        // Re-read and set just this seed's flag, then written back so ownership persists.
        bool[] havingCharacters = PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 100);
        havingCharacters[givingSeedNum] = true;
        PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_CHARACTERS, havingCharacters);

        // The reveal animation starts 0.8 s after the burst, and the whole reveal lasts 4.5 s
        // before the panel returns to the pot-creation state.
        yield return new WaitForSeconds(0.8f);
        resultEffect.GetComponent<Animator>().Play("play");
        yield return new WaitForSeconds(3.7f);
        resultEffect.SetActive(false);
        beforeGrowingPanel.SetActive(true);
        afterGrowingPanel.SetActive(false);
    }
}
