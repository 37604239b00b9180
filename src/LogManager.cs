/*
 * Static helpers that send screen, popup, boot and result events to analytics and decide whether
 * an interstitial ad is shown. ShowAd and SendClearLog read shared state from AdManagerV3,
 * GameManager and Director. hasEnteredFirstScene is the only state kept here.
 */
using UnityEngine;
using PriveLio.Promotion;
using static PriveLio.Context;

public static class LogManager
{
    static bool hasEnteredFirstScene = false;

    public static void ChangeTo (string sceneName, object param = null)
    {
        FlurryLogSender.Log (sceneName);

    }

    public static void ShowAd (string situation, System.Action<bool> interstitialClose = null)
    {

        if (AdManagerV3.Config == null || AdManagerV3.Config.GetZoneByCondition (situation, false) == null)
            return;

        InterstitialZone zone = AdManagerV3.Config.GetZoneByCondition (situation, false);

        bool shouldShow = false;
        // An ad is shown only when UncleBill.IsRich is false and AdManager allows an interstitial
        // for this situation.
        if (!UncleBill.IsRich)
        {
            if (AdManager.IsPossibleToShowInterstitial(situation))
                shouldShow = true;
        }
            
        if (shouldShow == true)
        {
            // With a positive zone delay, the scene stays locked for that many seconds and is
            // unlocked right before the ad shows.
            if (zone.Delay > 0) {
                Scene.Lock();
                TaskManager.DoSecondsAfter (() => {
                    Scene.Unlock();
                    AdManager.ShowInterstitial(situation, interstitialClose:interstitialClose);
                }, zone.Delay);
            } else
                AdManager.ShowInterstitial(situation, interstitialClose:interstitialClose);
        }
    
    }

    public static void ShowPopup (string popupName)
    {
        FlurryLogSender.Log (popupName);
    }

    public static void OnDidEnterScene() {
        // Boot time, in seconds since startup, is logged only on the first call of each run.
        if (hasEnteredFirstScene == false) {
            DWATTHelper.logEvent("BootTime", Time.realtimeSinceStartup.ToString(), string.Empty);
            hasEnteredFirstScene = true;
        }
    }


    public static void SendClearLog(bool isWin, bool isFirstClear = false) {

        System.TimeSpan playTime = System.DateTime.Now - GameManager.playStartTime;
        // Total seconds are formatted right-aligned in a width of 8 with group separators, then
        // the spaces are stripped. For example, 3725 s gives "   3,725" and then "3,725" where
        // commas separate groups.
        string playTimeStr = string.Format("{0,8:N0}", (playTime.Days * 24 * 60 * 60 + playTime.Hours * 60 * 60 + playTime.Minutes * 60 + playTime.Seconds));
        string levelID = GameManager.levelLoaded.ToString();
        string playSec = playTimeStr.Replace(" ", "");
        string lineCountStr = GameManager.lineCount.ToString();
        string retryTimesStr = Director.retryTimes.ToString();
        string stateStr = "ClearState";
        if (isWin == false)
            stateStr = "FailState";

        DWATTHelper.logEvent(stateStr, levelID, playSec, lineCountStr, retryTimesStr);
        Debug.Log(" 게임결과 /" + stateStr + "/ 레벨 : " + levelID + " / 몇초 :" + playSec + " / 라인갯수 : " + lineCountStr + " / 재시도횟수 : " + retryTimesStr);

        // Logs the currently saved item choices, each defaulting to 0, with the level id.
        int characterUsed = PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER, 0);
        int lineUsed = PlayerPrefs.GetInt(ReferenceBook.USING_LINE, 0);
        int backUsed = PlayerPrefs.GetInt(ReferenceBook.USING_BG, 0);
        DWATTHelper.logEvent("UsingItems", levelID, characterUsed, lineUsed, backUsed);
    }

}
