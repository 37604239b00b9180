/*
 * Exercises gameplay rules through the Play helper, which boots, loads levels by number, wins
 * them, steps frames and resets state. Each test then drives input with TestHost commands and
 * checks GameManager, Director, saved data, coins or the text a show command returns. Dispose runs
 * Play.Reset after each test, since tests change shared static state such as
 * Director.currentFreeType, AdManagerV3.VideoAvailable and PlayerPrefs. PlayLevelThirty builds a
 * temporary Resources/Json folder holding a renamed copy of level 9 and moves the working
 * directory there. That order matters: Play.Boot must run before the move, and the level load must
 * not boot again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the gameplay jobs rest on.</summary>
public class PlayRulesTests : IDisposable
{
    /// <summary>
    /// xUnit builds and disposes a fresh instance for each test, so Reset runs after every test.
    /// </summary>
    public void Dispose() => Play.Reset();

    [Fact]
    public void StrokeStopsAtAnObstacle()
    {
        Play.Level(2);
        // A vertical stroke downward at x 1284 on level 2, which must be cut short by the
        // obstacle.
        TestHost.Run("draw 1284 600 1284 100");

        GameObject line = GameObject.FindGameObjectWithTag("Line");
        // Edge collider points are local, so the transform's y is added to get the lowest world y;
        // it must land between -1.9 and -1.4.
        float lowest = line.GetComponent<EdgeCollider2D>().points.Min(p => p.y) + line.transform.position.y;
        Assert.InRange(lowest, -1.9f, -1.4f);
    }

    [Fact]
    public void TapWithoutStrokeDrawsNothing()
    {
        Play.Level(1);
        // A press and release at one point is not a stroke: no Line-tagged object appears and the
        // state stays Prepare.
        TestHost.Run("touch down 900 500", "touch up 900 500", "wait 1");

        Assert.Null(GameObject.FindGameObjectWithTag("Line"));
        Assert.Equal(GameState.Prepare, GameManager.Instance.GameState);
    }

    [Fact]
    public void EndScreenWaitsOneSecond()
    {
        Play.Level(1);
        TestHost.Run("draw 1700 200 1800 200");
        // Five empty frames let the game end before timing starts.
        Play.Frames(5, () => { });
        GameObject end = GameplayUIManager.Instance.gameEndUI;

        // Not shown at 0.9 s but shown at 1.05 s, so the end screen waits about one second.
        Host.Wait(0.9f);
        Assert.False(end.activeSelf);
        Host.Wait(0.15f);
        Assert.True(end.activeSelf);
    }

    [Fact]
    public void DeadObstacleLoses()
    {
        Play.Level(6);
        // Single requires exactly one non-moving obstacle on level 6; it is the one marked dead.
        GameObject.FindGameObjectsWithTag("Obstacle").Single(o => !o.GetComponent<ObstacleManager>().isMoving).GetComponent<ObstacleId>().isDeadObstacle = true;
        TestHost.Run("draw 1700 200 1800 200");
        Play.Frames(3, () => { });

        Assert.Equal(GameState.GameOver, GameManager.Instance.GameState);
        Assert.False(GameManager.Instance.win);
        // The seed is still above y -4, so the loss came from the dead obstacle and not from the
        // seed falling away.
        Assert.True(Play.Seed.transform.position.y > -4f);
    }

    [Fact]
    public void FreeTrialCountsNextTapsAndEndsOnTheFifth()
    {
        Play.Level(1);
        Director.currentFreeType = Director.FREE_TRY_TYPE.LINE;
        Director.Instance.freeTrialItemIndex = 2;
        // Four NextLevel presses, each followed by a second; freeTrialTimes is read after each one
        // and must count 1 to 4.
        var counts = Enumerable.Range(0, 4).Select(_ => { TestHost.Run("press GameplayUI NextLevel", "wait 1"); return Director.Instance.freeTrialTimes; }).ToArray();

        Assert.Equal(new[] { 1, 2, 3, 4 }, counts);
        // The fifth press ends the trial. levelLoaded then reads 6, one level per press starting
        // from level 1.
        TestHost.Run("press GameplayUI NextLevel", "wait 1");
        Assert.Equal(Director.FREE_TRY_TYPE.NONE, Director.currentFreeType);
        Assert.Equal(6, GameManager.levelLoaded);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PotPopupStaysAwayWhilePotGrowsOrOnceSeen(bool growing)
    {
        Play.Win(6);
        // A saved growing pot, or only the seen flag, must each keep the pot popup away after
        // winning level 6.
        if (growing) DataSaver.saveData(new GrowingData(false), ReferenceBook.GROWING_DATA_NAME);
        else PlayerPrefsX.SetBool(ReferenceBook.DID_SEE_POT_POPUP, true);
        string after = TestHost.Run("press GameplayUI NextLevel", "wait 1", "show GrowingPotNaviPopup");

        Assert.Contains("no active object", after);
        Assert.Equal(7, GameManager.levelLoaded);
    }

    [Fact]
    public void AdFreeRetryReloadsWithoutInterstitial()
    {
        Play.Level(1);
        PlayerPrefs.SetInt(ReferenceBook.AD_FREE, 1);
        GameManager before = GameManager.Instance;
        // With AD_FREE set, the retry must reload without an interstitial; a new GameManager
        // instance shows the scene was reloaded.
        TestHost.Run("press GameplayUI RetryWithoutLog", "wait 1");

        Assert.DoesNotContain(Play.Log, l => l.Contains("interstitial 'Retry'"));
        Assert.NotSame(before, GameManager.Instance);
    }

    /// <summary>Level 30 (level 9's layout) from a working folder of its own.</summary>
    static void PlayLevelThirty(int coins)
    {
        // A unique temporary root shaped as Assets/Resources/Json, so separate runs do not share
        // files.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"), "Assets", "Resources", "Json");
        Directory.CreateDirectory(dir);
        // Level 9's JSON is copied as 30.json with only its levelNumber text changed; the Replace
        // depends on the exact spacing of "levelNumber": 9 in the source file.
        File.WriteAllText(Path.Combine(dir, "30.json"), File.ReadAllText(Path.Combine(TestHost.Root, "Assets/Resources/Json/9.json")).Replace("\"levelNumber\": 9", "\"levelNumber\": 30"));
        Play.Boot();
        // Three levels up from Json is the temporary root, which now holds Assets/Resources/Json
        // with 30.json.
        Directory.SetCurrentDirectory(Path.GetFullPath(Path.Combine(dir, "../../..")));
        PlayerPrefs.SetInt(ReferenceBook.COIN, coins);
        // boot: false keeps the earlier boot and the coins set just above.
        Play.Level(30, boot: false);
    }

    [Theory]
    [InlineData(true, "video 'Hint': watched")]
    [InlineData(false, "interstitial 'Hint'")]
    public void HintAboveTwentyFiveWithFewCoinsComesThroughAnAd(bool video, string ad)
    {
        // 10 coins on level 30 make the hint button offer an ad. A video is used when one is
        // available; otherwise an interstitial is used.
        PlayLevelThirty(10);
        AdManagerV3.VideoAvailable = video;
        string before = TestHost.Run("show HintButton");
        string after = TestHost.Run("press GameplayUI ShowHint", "show Hint(Clone)");

        Assert.Contains("HintAdIcon", before);
        Assert.DoesNotContain("HintCoinIcon", before);
        Assert.Contains(Play.Log, l => l.Contains(ad));
        Assert.Contains("Hint(Clone)", after);
    }

    [Theory]
    [InlineData("YES", 80, true)]
    [InlineData("NO", 100, false)]
    public void CoinHintPopupTakesTwentyCoinsOnYes(string answer, int coins, bool hint)
    {
        PlayLevelThirty(100);
        // With the ad icon hidden, ShowHint asks through the coin popup instead.
        GameplayUIManager.Instance.hintAdIcon.SetActive(false);
        string popup = TestHost.Run("press GameplayUI ShowHint", "show UseCoinForHintPopup");
        string after = TestHost.Run("press UseCoinForHintPopup " + answer, "wait 1", "show UseCoinForHintPopup", "show Hint(Clone)");

        Assert.Contains("CoinText (0, 0) label=\"100\"", popup);
        // YES takes 20 coins (100 to 80) and gives a hint; NO keeps 100 and gives none.
        Assert.Equal(coins, ReferenceBook.CoinInt);
        Assert.Contains("no active object UseCoinForHintPopup", after);
        Assert.Equal(hint, after.Contains("Hint(Clone) ("));
        Assert.Equal(hint, GameManager.Instance.pushHintBtn);
    }

    [Fact]
    public void TiltBelowTenCoinsIsDimmedAndDoesNothing()
    {
        Play.Boot();
        // Coins are set between boot and level load, so the level starts with fewer than ten.
        PlayerPrefs.SetInt(ReferenceBook.COIN, 9);
        Play.Level(1, boot: false);
        string button = TestHost.Run("press TiltButton TiltingActivation", "wait 1", "show TiltButton");

        Assert.DoesNotContain("PriceIcon", button);
        // Alpha 61 out of 255 on the icon is the dimmed look.
        Assert.Equal(61, ((Color32)GameObject.Find("Icon").GetComponent<UnityEngine.UI.Image>().color).a);
        Assert.Equal(9, ReferenceBook.CoinInt);
        Assert.Equal(GameState.Prepare, GameManager.Instance.GameState);
    }

    /// <summary>
    /// Cases: level 8, already in LevelsSolved, gets the seed popup but no reward popup. Level 1
    /// with trial type 2 gets no popup. A seed end time 100 s ahead gives no popup, while one 100 s
    /// past shows the seed popup.
    /// </summary>
    [Theory]
    [InlineData(8, "8", 0, 0, "RandomSeedPopup")]
    [InlineData(1, "", 2, 0, null)]
    [InlineData(1, "", 0, 100, null)]
    [InlineData(1, "", 0, -100, "RandomSeedPopup")]
    public void WinPopupFollowsRewardLevelTrialAndSeedTime(int level, string solved, int trial, int endSeconds, string popup)
    {
        Play.Level(level);
        PlayerPrefs.SetString("LevelsSolved", solved);
        Director.currentFreeType = (Director.FREE_TRY_TYPE)trial;
        // endSeconds 0 leaves the end time unset; otherwise local time plus the offset is stored
        // as text.
        if (endSeconds != 0) PlayerPrefs.SetString(ReferenceBook.RANDOM_SEED_ENDTIME, DateTime.Now.AddSeconds(endSeconds).ToString());
        string end = TestHost.Run(level == 1 ? "draw 204 810 1500 324" : "draw 96 864 744 594", "wait 5", "show GameEndUI");

        // When no popup is expected, no "Popup" text may appear at all; otherwise only the level
        // reward popup must be absent.
        Assert.DoesNotContain(popup == null ? "Popup" : "LevelRewardPopup", end);
        if (popup != null) Assert.Contains(popup, end);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DoubleRewardDoublesThroughVideoOrInterstitial(bool video)
    {
        Play.Win(8);
        AdManagerV3.VideoAvailable = video;
        TestHost.Run("press LevelRewardPopup PushBox2", "wait 1");
        // The reward is read from box 2's label, so doubling is checked against whatever the box
        // gave, e.g. 15 needs 30 coins.
        int reward = int.Parse(GameObject.Find("GiftCoin2").GetComponent<UILabel>().text);
        TestHost.Run("press LevelRewardPopup PushDoubleReward", "wait 2");

        Assert.Equal(2 * reward, ReferenceBook.CoinInt);
    }

    [Theory]
    [InlineData(true, "AdSign", 100)]
    [InlineData(false, "CoinSign", 70)]
    public void SpinAgainCostsAVideoElseThirtyCoins(bool video, string sign, int coins)
    {
        Play.Win(1);
        AdManagerV3.VideoAvailable = video;
        PlayerPrefs.SetInt(ReferenceBook.COIN, 100);
        // Twelve seconds lets the wheel finish before the again button is read.
        string again = TestHost.Run("press RandomSeedPopup StartWheel", "wait 12", "show AgainButton");
        string start = TestHost.Run("press RandomSeedPopup PushAgainBtn", "wait 3", "show StartButton");

        Assert.Contains(sign, again);
        // With a video the coins stay at 100; without one the second spin costs 30, leaving 70.
        Assert.Equal(coins, ReferenceBook.CoinInt);
        Assert.Contains("StartButton (0, -417)", start);
        // After the second spin the start button is back in place and every seed is back to unit
        // scale.
        foreach (Transform seed in GameObject.Find("Seeds").transform) Assert.Equal(Vector3.one, seed.localScale);
    }

    [Theory]
    [InlineData(0, 0, 0, true)]
    [InlineData(1, 1, 0, false)]
    [InlineData(2, 3, 3, true)]
    public void WinCompletesTodaysMissionsWithTheItemInUse(int type, int target, int bgTrial, bool second)
    {
        Play.Level(1);
        // Mission data is loaded, edited and saved back before the win so the win reads these
        // targets; the third mission is tied to level 1.
        DailyMissionData missions = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        missions.secondMissionType = type;
        missions.secondMissionTargetNum = target;
        missions.thirdMissionLevelNum = 1;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        // Cases: type 0 with target 0 completes; type 1 with target 1 does not; type 2 with target
        // 3 completes with background 3 in use through the trial.
        if (bgTrial > 0)
        {
            Director.currentFreeType = Director.FREE_TRY_TYPE.BG;
            Director.Instance.freeTrialItemIndex = bgTrial;
        }
        TestHost.Run("draw 204 810 1500 324", "wait 3");

        missions = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        Assert.Equal(second, missions.isSecondMissionComplete);
        Assert.True(missions.isThirdMissionComplete);
    }

    [Fact]
    public void ShareAfterLossHandsTheFailedScreenshot()
    {
        Play.Level(1);
        // The stroke loses, four seconds bring up the failed screen, and then share is pressed.
        TestHost.Run("draw 1700 200 1800 200", "wait 4", "press GameplayUI ShareScreenshot");

        // The last shared path must be failed_1.png in Play's data folder, and that file must
        // exist on disk.
        Assert.Equal(Play.Data("failed_1.png"), Device.ShareSheet.SharedPaths.Last());
        Assert.True(File.Exists(Device.ShareSheet.SharedPaths.Last()));
    }
}
