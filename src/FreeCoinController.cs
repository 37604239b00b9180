/*
 * Pays out coins, either after a rewarded video from Context.AdManager or straight away for a
 * single daily-mission claim, and animates a coin flying to flyingCoinTargetObject. Init resets
 * the effects and stores the button's exit position and speed, which only PlayFlyingCoin uses.
 * Each Push method disables the tapped collider first, then asks the ad manager and runs the
 * matching PlayFlyingCoin routine on success. Each routine credits coins through
 * ReferenceBook.UpdateCoinRecord inside the move tween's OnComplete, so coins are added only after
 * the flight finishes. The hidden clickShield and btnPart fields are read by Init, so they must be
 * set before it runs.
 */
using UnityEngine;

using System;
using UnityEngine.UI;
using DG.Tweening;
using WellaZo;
using PriveLio;
using Context = PriveLio.Context;

public class FreeCoinController : MonoBehaviour
{
    [HideInInspector] public GameObject clickShield;
    [HideInInspector] public GameObject btnPart;
    public GameObject defaultCoinImg;
    public GameObject flyingCoin;
    public GameObject twinkleEff;
    public GameObject addCoinText;
    public GameObject pangEffect;
    public Collider btnCollider;
    public GameObject flyingCoinTargetObject;

    [Header("보유 코인 표시 라벨")]
    public UILabel coinText;

    /// <summary>
    /// Set only by Init and read only when PlayFlyingCoin moves the button out, so Init must run
    /// before a successful ad on that path.
    /// </summary>
    private Vector3 btnEndPosition;
    private float btnMovingSpeed;
    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscriber does nothing instead of
    /// throwing; this class never invokes it.
    /// </summary>
    public Action CloseFreeCoin = () => { };

    /// <summary>
    /// Hides every effect and puts the flying coin back at local 0,0, so the object can be reused
    /// after PlayFlyingCoin has deactivated it.
    /// </summary>
    public void Init(Vector3 btnPartstartPosition, Vector3 btnPartEndPosition, float btnDisappearSpeed)
    {
        btnCollider.enabled = true;
        clickShield.SetActive(false);
        pangEffect.SetActive(false);
        flyingCoin.SetActive(false);
        flyingCoin.transform.SetLocalPositionXY(0, 0);
        twinkleEff.SetActive(false);
        addCoinText.transform.SetLocalPositionXY(-43, 449);
        addCoinText.SetActive(false);
        btnPart.transform.localPosition = btnPartstartPosition;
        btnEndPosition = btnPartEndPosition;
        btnMovingSpeed = btnDisappearSpeed;

        btnPart.transform.DOLocalMove(btnPartstartPosition, 0.7f).SetEase(Ease.OutBounce);
    }

    public void PushFreeCoinBtn()
    {
        // Disabled before asking for a video so repeated taps cannot start a second ad; on this
        // path a failed or unavailable ad destroys the whole object rather than re-enabling the
        // button.
        btnCollider.enabled = false;

        if (Context.AdManager.IsPossibleToShowVideo())
        {
            Context.AdManager.ShowVideo("WatchingAdOnItemPopup", (success) =>
            {
                if (success)
                {
                    PlayFlyingCoin();
                }
                else
                {
                    Destroy(this.gameObject);
                }
            });
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void PushFreeCoinBtnOnMainScene()
    {
        btnCollider.enabled = false;

        // If no video is available or it was not watched, the button takes taps again.
        if (Context.AdManager.IsPossibleToShowVideo())
        {
            Context.AdManager.ShowVideo("WatchingAdOnMainScene", (success) =>
            {
                if (success)
                {
                    PlayFlyingCoinOnMainScene();
                }   
                else
                {
                    btnCollider.enabled = true;
                }
            });
        }
        else
        {
            btnCollider.enabled = true;
        }
    }

    public void PushGetOnDailyMission(GameObject[] btns, bool isDouble, System.Action callback)
    {
        // btns needs at least two entries: btns[0] is the single claim and btns[1] the ad-doubled
        // claim.
        btns[0].GetComponent<Collider>().enabled = false;

        if (btns[1].activeSelf)
            btns[1].GetComponent<Collider>().enabled = false;
        

        // A single claim skips the ad and pays at once, with the coin starting from btns[0].
        if (isDouble)
        {
            // With no video available on a double claim, both buttons take taps again, as after a
            // failed ad.
            if (Context.AdManager.IsPossibleToShowVideo())
            {
                Context.AdManager.ShowVideo("WatchingAdOnDailyMissionPopup", (success) =>
                {
                    if (success)
                    {
                        // The doubled claim starts its coin from the second button.
                        PlayFlyingCoinOnDailyMissionPopup(btns[1], true, callback);
                    }
                    else
                    {
                        btns[0].GetComponent<Collider>().enabled = true;
                        btns[1].GetComponent<Collider>().enabled = true;
                    }
                });
            }
            else
            {
                btns[0].GetComponent<Collider>().enabled = true;
                btns[1].GetComponent<Collider>().enabled = true;
            }
        }
        else
        {
            PlayFlyingCoinOnDailyMissionPopup(btns[0], false, callback);
        }
    }

    private void PlayFlyingCoin()
    {
        // The shield stays up until the button has finished moving out, blocking input for the
        // whole sequence.
        clickShield.SetActive(true);

        int rewardValue = 10;
        // Integer Random.Range excludes its upper bound, so the multiplier is 0, 1 or 2 and the
        // reward is 10, 15 or 20.
        rewardValue += (UnityEngine.Random.Range(0, 3)) * 5;
        addCoinText.GetComponent<UILabel>().text = "+" + rewardValue;
        addCoinText.SetActive(true);
        addCoinText.transform.DOLocalMoveY(1359, 1.5f);
        addCoinText.GetComponent<TweenAlpha>().ResetToBeginning();
        addCoinText.GetComponent<TweenAlpha>().PlayForward();

        WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.bonusCoin);
        pangEffect.SetActive(true);
        flyingCoin.SetActive(true);
        flyingCoin.transform.DOMove(flyingCoinTargetObject.transform.position, 1.5f).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            // Computed before UpdateCoinRecord, so with 100 coins and a reward of 15 the label
            // shows 115, the same total the record holds after the update.
            coinText.text = (ReferenceBook.CoinInt + rewardValue).ToString();
            ReferenceBook.UpdateCoinRecord(rewardValue);
            flyingCoin.SetActive(false);
            addCoinText.SetActive(false);
            flyingCoin.transform.SetLocalPositionXY(0, 0);
            // Back to local origin and scale 150 so the next flight starts from the same state.
            flyingCoin.transform.SetLocalScaleXY(150, 150);
            ParticleSystem coinParticle = flyingCoinTargetObject.GetComponentInChildren<ParticleSystem>();
            coinParticle.Play();
            WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.popup);
            // The button leaves only after the coins are credited; the object is then deactivated
            // and needs Init before it is shown again.
            btnPart.transform.DOLocalMove(btnEndPosition, btnMovingSpeed).SetEase(Ease.InOutElastic).OnComplete(() =>
            {
                clickShield.SetActive(false);
                gameObject.SetActive(false);
            });
        });
    }

    private void PlayFlyingCoinOnMainScene()
    {
        int rewardValue = 10;
        rewardValue += (UnityEngine.Random.Range(0, 3)) * 5;

        // Here the text starts at local origin and rises to 700, whereas the popup path relies on
        // the position Init set.
        addCoinText.transform.localPosition = Vector2.zero;
        addCoinText.GetComponent<UILabel>().text = "+" + rewardValue;
        addCoinText.SetActive(true);
        addCoinText.transform.DOLocalMoveY(700, 1.5f);
        addCoinText.GetComponent<TweenAlpha>().ResetToBeginning();
        addCoinText.GetComponent<TweenAlpha>().PlayForward();

        WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.bonusCoin);
        pangEffect.SetActive(true);
        flyingCoin.SetActive(true);
        flyingCoin.transform.DOMove(flyingCoinTargetObject.transform.position, 1.5f).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            // Only the stored record changes here; coinText is not refreshed on this path.
            ReferenceBook.UpdateCoinRecord(rewardValue);
            flyingCoin.SetActive(false);
            addCoinText.SetActive(false);
            flyingCoin.transform.SetLocalPositionXY(0, 0);
            flyingCoin.transform.SetLocalScaleXY(150, 150);
            ParticleSystem coinParticle = flyingCoinTargetObject.GetComponentInChildren<ParticleSystem>();
            coinParticle.Play();
            pangEffect.SetActive(false);
            twinkleEff.SetActive(false);
        });
    }

    private void PlayFlyingCoinOnDailyMissionPopup(GameObject startBtn, bool isDouble, System.Action callback)
    {
        Debug.Log(" PlayFlyingCoinOnDailyMissionPopup   "+isDouble);
        // Reads the saved mission data on each claim; a doubled claim pays twice the stored
        // reward, so a reward of 30 gives 60.
        DailyMissionData missionData = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        int rewardValue = (isDouble) ? missionData.reward * 2 : missionData.reward;
        
        // The static coin image is placed on the tapped button.
        defaultCoinImg.transform.localPosition = startBtn.transform.localPosition;
        defaultCoinImg.SetActive(true);
        

        WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.bonusCoin);
        pangEffect.SetActive(true);
        flyingCoin.SetActive(true);
        flyingCoin.transform.DOMove(flyingCoinTargetObject.transform.position, 1.5f).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            ReferenceBook.UpdateCoinRecord(rewardValue);
            coinText.text = ReferenceBook.CoinString;
            flyingCoin.SetActive(false);
            flyingCoin.transform.SetLocalPositionXY(0, 0);
            flyingCoin.transform.SetLocalScaleXY(150, 150);
            ParticleSystem coinParticle = flyingCoinTargetObject.GetComponentInChildren<ParticleSystem>();
            coinParticle.Play();
            pangEffect.SetActive(false);
            twinkleEff.SetActive(false);
            // The mission is marked received and saved only after the coins land, and callback
            // runs after that save.
            missionData.isRewardReceived = true;
            DataSaver.saveData<DailyMissionData>(missionData, ReferenceBook.DAILY_MISSION_DATA);
            callback();
        });
    }
}
