/*
 * Drives the game end to end through TestHost's text commands and checks both the text they return
 * and the game's static state. Each test starts with Play.Boot, Play.Level or Play.Win. These boot
 * on a fresh temporary data folder and press Play, then set GameManager.levelLoaded while the play
 * scene is still loading. Play.Log keeps every Unity log message written since the last boot, and
 * Play.Frames steps the game one 1/60 s frame at a time, sampling state after each frame. Dispose
 * runs Play.Reset after each test to undo process-wide settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using WellaZo;
using Xunit;

/// <summary>Playing a level from the menu: one test a gameplay job.</summary>
public class PlayTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Reset runs after
    /// every test, including failed ones.
    /// </summary>
    public void Dispose() => Play.Reset();

    [Fact]
    public void PlayAndWinLevelOne()
    {
        Play.Boot();
        // The 6 s wait lets the menu settle before Play is pressed, and the short 0.5 s wait
        // catches the loading screen while it is still up.
        string loading = TestHost.Run("wait 6", "press LevelSelectionUIManager PlayGame", "wait 0.5", "show LoadingLabel");
        string level = TestHost.Run("wait 4", "scene", "show Seed(Clone)", "show StarC", "show LevelText");
        string pen = TestHost.Run("touch down 204 810", "touch move 852 567", "touch move 1500 324", "show Pen");
        string faded = TestHost.Run("touch up 1500 324", "wait 0.5", "show Pen");
        string end = TestHost.Run("wait 5", "show GameEndUI", "prefs");

        Assert.Contains("label=\"Loading...\"", loading);
        Assert.Contains("PlayScene", level);
        Assert.Contains("Seed(Clone) (-6, 3.5)", level);
        Assert.Contains("StarC (3, -0.85)", level);
        Assert.Contains("LevelText (0, 0) label=\"Level 1\"", level);
        Assert.Contains("Pen (", pen);
        Assert.Contains("sprite=basic_brush", pen);
        Assert.Contains("no active object Pen", faded);
        Assert.Equal(3, GameManager.starCount);
        Assert.Contains("NextButton", end);
        Assert.Contains("HomeButton", end);
        Assert.Contains("SmallRetryButton", end);
        // The leading spaces make this match only a RetryButton entry of its own, so the name
        // inside "SmallRetryButton" does not count.
        Assert.DoesNotContain("  RetryButton", end);
        Assert.Contains("AVOCADO_STAR_RECORD = 3,0", end);
        Assert.Contains("LevelsSolved = 1", end);
        Assert.Contains("AVOCADO_MAX_SOLVED_LEVEL = 1", end);
        Assert.Contains(Play.Log, l => l.Contains("ClearState: 1"));
        // The win screenshot is saved under the persistent data folder and named after the level
        // number.
        Assert.True(File.Exists(Play.Data("1.png")));
    }

    [Fact]
    public void SeedLeavingTheScreenLoses()
    {
        Play.Level(1);
        // A short stroke far from the seed's start begins the round without catching the seed, so
        // the seed leaves the screen and the round is lost.
        string end = TestHost.Run("draw 1700 200 1800 200", "wait 4", "show GameEndUI");

        Assert.False(GameManager.Instance.win);
        // The indentation keeps "SmallRetryButton" from satisfying this check.
        Assert.Contains("    RetryButton", end);
        Assert.Contains("HomeButton", end);
        Assert.DoesNotContain("NextButton", end);
        Assert.Contains(Play.Log, l => l.Contains("FailState: 1"));
        Assert.True(File.Exists(Play.Data("failed_1.png")));
    }

    [Fact]
    public void NextLoadsTheFollowingLevel()
    {
        Play.Win(1);
        TestHost.Run("press GameplayUI NextLevel", "wait 1");

        Assert.Equal(2, GameManager.levelLoaded);
        // Level 2's seed starts at (-7, 4), unlike level 1's (-6, 3.5), which shows that a
        // different layout was built.
        Assert.Contains("Seed(Clone) (-7, 4)", TestHost.Run("scene", "show Seed(Clone)"));
        Assert.Equal(GameState.Prepare, GameManager.Instance.GameState);
    }

    [Fact]
    public void LevelSixWinOpensPotPopupWhoseOkGivesFreePot()
    {
        Play.Win(6);
        string popup = TestHost.Run("press GameplayUI NextLevel", "press GameplayUI RetryWithoutLog", "press GameplayUI GoToHomeWithoutLog", "wait 1", "scene", "show GrowingPotNaviPopup");
        string menu = TestHost.Run("press GrowingPotNaviPopup PushOK", "wait 1", "scene", "show GrowUpYourPotPopup");

        Assert.Equal(6, GameManager.levelLoaded);
        Assert.Contains("PlayScene", popup);
        Assert.Contains("OKButton", popup);
        Assert.Contains("FirstScene", menu);
        Assert.Contains("GrowUpYourPotPopup (", menu);
        Assert.True(Director.Instance.isFreePotGivingTime);
    }

    [Fact]
    public void RetryReloadsAndHomeEndsTheTrial()
    {
        Play.Level(1);
        // Retry reloads the scene, so the new GameManager must be a different object from this
        // one.
        GameManager before = GameManager.Instance;
        TestHost.Run("press GameplayUI Retry", "wait 1");

        Assert.Contains(Play.Log, l => l.Contains("interstitial 'Retry'"));
        Assert.NotSame(before, GameManager.Instance);
        Assert.Equal(1, Director.retryTimes);

        Director.currentFreeType = Director.FREE_TRY_TYPE.CHARACTER;
        Director.Instance.freeTrialItemIndex = 3;
        // GoToHome goes through LoadingScene, which is visible 0.2 s in, and reaches FirstScene
        // after the 4 s wait.
        Assert.Contains("LoadingScene", TestHost.Run("press GameplayUI GoToHome", "wait 0.2", "scene"));
        Assert.Contains("FirstScene", TestHost.Run("wait 4", "scene"));
        Assert.Equal(Director.FREE_TRY_TYPE.NONE, Director.currentFreeType);
    }

    [Fact]
    public void HintUpToLevelTwentyFiveShowsAtOnce()
    {
        Play.Level(9);
        string before = TestHost.Run("show HintButton", "show Hint(Clone)");
        string after = TestHost.Run("press GameplayUI ShowHint", "show Hint(Clone)", "show HintButton");

        Assert.Contains("HintButton (", before);
        Assert.Contains("no active object Hint(Clone)", before);
        // The hint sprite is named after the level number, which here is 9.
        Assert.Contains("Hint(Clone) (-4, -0.5) sprite=9", after);
        Assert.Contains("no active object HintButton", after);
    }

    [Fact]
    public void TiltTakesTenCoinsAndPushesTheSeedForTenSeconds()
    {
        Play.Level(1, "press LevelSelectionUIManager AddCoinByCheatBtn");
        // "tilt 1 0" tilts the device to the right before tilting is bought.
        string sign = TestHost.Run("tilt 1 0", "press TiltButton TiltingActivation", "wait 1", "show TiltSign");
        float x = Play.Seed.transform.position.x;

        Assert.Equal(9990, ReferenceBook.CoinInt);
        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
        Assert.Contains("Tilt your phone!", sign);
        // The seed starts at x = -6, so any x above -5.97 means the tilt pushed it right.
        Assert.True(x > -5.97f, "seed x " + x);
        // The waits bracket the ten-second effect: the sign is still shown at 1 + 8.5 = 9.5 s and
        // gone at 10.1 s.
        Assert.Contains("TiltSign (", TestHost.Run("wait 8.5", "show TiltSign"));
        Assert.Contains("no active object", TestHost.Run("wait 0.6", "show TiltSign"));
    }

    [Fact]
    public void UpFanLiftsTheSeedAndLetsGoWhenItLeaves()
    {
        var scales = new List<float>();
        Play.Level(10);
        TestHost.Run("draw 96 864 852 486");
        Play.Frames(5, () => scales.Add(Play.Seed.GetComponent<Rigidbody2D>().gravityScale));

        // IndexOf gives -1 if the scale never reached -3, so "lifted > 0" needs both a lift and a
        // first frame taken before the seed entered the fan.
        int lifted = scales.IndexOf(-3f);
        Assert.True(lifted > 0);
        Assert.Equal(1f, scales.Last());
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void PortalTeleportsTheSeedToItsPair()
    {
        var positions = new List<Vector3>();
        Play.Level(5);
        TestHost.Run("draw 96 864 906 518");
        Play.Frames(5, () => positions.Add(Play.Seed.transform.position));

        // A move of more than 2 units within one 1/60 s frame marks the teleport. First throws if
        // no frame qualifies, which fails the test.
        int jump = Enumerable.Range(1, positions.Count - 1).First(i => (positions[i] - positions[i - 1]).magnitude > 2f);
        Assert.True(Vector3.Distance(positions[jump], new Vector3(0f, 3.5f)) < 0.2f);
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void TrampolineJumpBouncesTheSeed()
    {
        var speeds = new List<float>();
        Play.Level(3);
        TestHost.Run("draw 96 864 636 648");
        Play.Frames(5, () => speeds.Add(Play.Seed.GetComponent<Rigidbody2D>().velocity.y));

        Assert.Contains(Play.Log, l => l.Contains("seedVelo"));
        // Vertical speed above 8.5 in any sampled frame counts as the bounce.
        Assert.Contains(speeds, v => v > 8.5f);
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void WireDestroyerRemovesTheWires()
    {
        Play.Level(8);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<WireController>().Length);

        TestHost.Run("draw 96 864 744 594", "wait 3");

        Assert.Empty(UnityEngine.Object.FindObjectsOfType<WireController>());
        Assert.Null(UnityEngine.Object.FindObjectOfType<WireDestroyer>());
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void LoosePlankSoundsWhenTheSeedHitsIt()
    {
        bool sounded = false;
        Play.Level(2);
        TestHost.Run("draw 96 864 1014 481");
        // Wood is quiet for the first real second after the line, which a scripted run outpaces.
        GameManager.firstDrawingEndTime = DateTime.Now.AddSeconds(-2);
        // The |= keeps the flag true once any single frame shows the wood sound playing.
        Play.Frames(5, () => sounded |= SoundController.Instance.woodHit.simultaneousPlayCount > 0);

        Assert.True(sounded);
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void MovingObstacleLoopsAndCarriesItsDecoration()
    {
        var heights = new List<float>();
        Play.Level(6);
        // Single throws unless exactly one obstacle is marked as moving.
        GameObject mover = GameObject.FindGameObjectsWithTag("Obstacle").Single(o => o.GetComponent<ObstacleManager>().isMoving);
        Play.Frames(8, () => heights.Add(mover.transform.position.y));

        Assert.Contains("Deco_2(Clone) (-3, -3.6) sprite=deco_2", TestHost.Run("show Deco_2(Clone)"));
        // The moving obstacle's decoration is its first child, so it travels with the obstacle.
        // The static decoration stays at (-3, -3.6).
        Assert.Equal("Deco_1(Clone)", mover.transform.GetChild(0).name);
        // One loop means a low point below 1.05, then a later high point above 2.95, then a low
        // point again after that, all within 8 s of frames.
        int bottom = heights.FindIndex(y => y < 1.05f), top = heights.FindIndex(bottom + 1, y => y > 2.95f);
        Assert.True(bottom >= 0 && top > bottom && heights.FindIndex(top, y => y < 1.05f) > top);
    }

    [Fact]
    public void ConveyorTurnsClockwise()
    {
        Play.Level(7);
        Transform roller = GameObject.Find("Roller_M(Clone)").transform;
        float before = roller.eulerAngles.z;
        TestHost.Run("wait 1");

        // Clockwise means z falls. For example, 0 going to 270 gives (0 - 270 + 360) % 360 = 90. A
        // precision of 0 compares after rounding to whole degrees.
        Assert.Equal(90f, (before - roller.eulerAngles.z + 360f) % 360f, 0);
    }

    [Theory]
    [InlineData(0, 0, "Cloud_", "SkyLightEffect", "seed_idle")]
    [InlineData(1, 2, "PurpleCloud_", "WindEffect", "seed_Fedora_idle")]
    [InlineData(2, 4, "GrayCloud_", "SuddenShowerEffect", "seed_smile_idle")]
    [InlineData(3, 1, "EveningEffect", "EveningEffect", "seed_cap_idle")]
    [InlineData(4, 3, "StarEffect", "MeteorEffect", "seed_cowboy_idle")]
    [InlineData(5, 0, "GalaxyImage", "GalaxyImage", "seed_idle")]
    public void SkyAndSeedFollowTheChosenBackgroundAndCharacter(int bg, int character, string part, string effect, string seed)
    {
        // Booting comes first so the prefs are written into this run. "boot: false" then keeps
        // that run instead of starting a new one.
        Play.Boot();
        PlayerPrefs.SetInt(ReferenceBook.USING_BG, bg);
        PlayerPrefs.SetInt(ReferenceBook.USING_CHARACTER, character);
        Play.Level(1, boot: false);
        string sky = TestHost.Run("wait 1", "show SkyDecoration");

        // The sky sprite is the lower-cased name of the BG_NAME value, for example the value 0
        // gives its enum name in lower case.
        Assert.Contains("sprite=" + ((BG_NAME)bg).ToString().ToLower(), sky);
        Assert.Contains("  " + part, sky);
        Assert.Contains("  " + effect, sky);
        Assert.Contains("Seed(Clone) (-6, 3.5) sprite=" + seed, TestHost.Run("show Seed(Clone)"));
    }

    [Fact]
    public void GravityCheckerTurnsGravityUp()
    {
        Play.Level(1);
        // The object stays inactive while isReverseGravity is set, because Unity does not run the
        // component's Awake until the object is activated. The flag is therefore in place when
        // Awake first runs.
        GameObject checker = new GameObject("GravityChecker");
        checker.SetActive(false);
        checker.AddComponent<LevelSceneGravityChecker>().isReverseGravity = true;
        checker.SetActive(true);
        // The stroke keeps clear of the seed, so the seed's rise above its start height of 3.5
        // comes only from the reversed gravity.
        TestHost.Run("draw 1700 200 1800 200", "wait 0.5");

        Assert.True(Physics2D.gravity.y > 0);
        Assert.True(Play.Seed.transform.position.y > 3.5f);
    }

    [Fact]
    public void FirstWinOfRewardLevelGivesPickedBoxCoins()
    {
        Play.Win(8);
        string popup = TestHost.Run("show LevelRewardPopup");
        TestHost.Run("press LevelRewardPopup PushBox1", "wait 1");
        // The coin amount of the opened box is read from its label and then compared with the
        // player's coin total.
        int reward = int.Parse(GameObject.Find("GiftCoin1").GetComponent<UILabel>().text);
        string after = TestHost.Run("press LevelRewardPopup PushGet", "wait 3", "show LevelRewardPopup", "show EndingAvocado");

        Assert.Contains("GiftBox3", popup);
        Assert.Contains(reward, new[] { 10, 20, 30 });
        Assert.Equal(reward, ReferenceBook.CoinInt);
        Assert.Contains("no active object LevelRewardPopup", after);
        Assert.Contains("EndingAvocado (0, 0)", after);
    }

    [Fact]
    public void RandomSeedSpinGivesTheNextLevelThatCharacter()
    {
        Play.Win(1);
        string result = TestHost.Run("press RandomSeedPopup StartWheel", "wait 12", "show ResultText", "show PlayButton");
        int seed = Director.Instance.freeTrialItemIndex;
        TestHost.Run("press RandomSeedPopup PlayNextLevel", "wait 1");

        Assert.Contains("label=\"" + ReferenceBook.characterItems[seed].item_showing_name + "\"", result);
        Assert.Contains("PlayButton (", result);
        Assert.Equal(2, GameManager.levelLoaded);
        Assert.Equal(Director.FREE_TRY_TYPE.CHARACTER, Director.currentFreeType);
        Assert.Contains("sprite=" + ReferenceBook.GetSeedSpriteName(seed, "idle"), TestHost.Run("show Seed(Clone)"));
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(ReferenceBook.RANDOM_SEED_ENDTIME)) > DateTime.Now);
    }

    [Fact]
    public void EndScreenSharesTheWinAndWatchesAdForPings()
    {
        Play.Win(1);
        TestHost.Run("press GameplayUI ShareScreenshot");
        // Sharing uses the same screenshot file that the win saved.
        Assert.Equal(Play.Data("1.png"), Device.ShareSheet.SharedPaths.Last());

        TestHost.Run("press GameplayUI WatchRewardedAd");
        Assert.Contains(Play.Log, l => l.Contains("video 'EarnCoins': watched"));
        Assert.Equal(SoundController.Instance.ping.clip, SoundController.Instance.GetComponent<AudioSource>().lastOneShot);
        Assert.Equal(AdDisplayer.Instance.rewardedHearts, ReferenceBook.CoinInt);

        // With no video available, pressing the button again must leave the coin total unchanged.
        AdManagerV3.VideoAvailable = false;
        TestHost.Run("press GameplayUI WatchRewardedAd");
        Assert.Equal(AdDisplayer.Instance.rewardedHearts, ReferenceBook.CoinInt);

        AdManagerV3.VideoAvailable = true;
        TestHost.Run("press GameplayUI GoToHomeWithoutLog");
        Play.Level(1, boot: false);
        // This is the same stroke that wins level 1 in Play.Win; it checks that an ad still starts
        // on a second end screen in the same run.
        TestHost.Run("draw 204 810 1500 324", "wait 5", "press GameplayUI WatchRewardedAd", "wait 1");
        Assert.DoesNotContain(Play.Log, l => l.Contains("couldn't be started"));
    }
}

/// <summary>Shared steps of the play tests.</summary>
static class Play
{
    /// <summary>
    /// The static constructor fills this list, and Boot empties it.
    /// </summary>
    public static readonly List<string> Log = new List<string>();
    /// <summary>
    /// These are the winning strokes for the only levels Win supports. Any other level number
    /// throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<int, string> wins = new Dictionary<int, string>
    {
        [1] = "draw 204 810 1500 324", [6] = "draw 96 864 582 151", [8] = "draw 96 864 744 594",
    };

    /// <summary>
    /// The handler is added once for the whole test process and is never removed.
    /// </summary>
    static Play() { Application.logMessageReceived += (message, trace, type) => Log.Add(message); }

    public static void Boot()
    {
        TestHost.Boot();
        // The clear happens after booting, so messages written during boot are dropped.
        Log.Clear();
    }

    /// <summary>Undoes what a play test may leave for others: no video, reversed gravity, working folder.</summary>
    public static void Reset()
    {
        AdManagerV3.VideoAvailable = true;
        GameManager.isReverseGravity = false;
        // The current directory is shared by the whole process, so it is set back to the
        // repository root for the next test.
        Directory.SetCurrentDirectory(TestHost.Root);
    }

    /// <summary>From the menu, Play, then this level in place of the one shown.</summary>
    public static void Level(int level, string menu = null, bool boot = true)
    {
        if (boot) Boot();
        // The optional menu command runs on the menu before Play is pressed.
        TestHost.Run("wait 6", menu ?? "", "press LevelSelectionUIManager PlayGame");
        // The level is set after Play is pressed but before the 4 s wait that lets the play scene
        // load.
        GameManager.levelLoaded = level;
        TestHost.Run("wait 4");
    }

    public static void Win(int level)
    {
        Level(level);
        TestHost.Run(wins[level], "wait 5");
        // A test fails here if the stored stroke no longer wins the level.
        Assert.True(GameManager.Instance.win);
    }

    public static GameObject Seed => GameManager.Instance.seed;

    public static string Data(string file) => Path.Combine(Application.persistentDataPath, file);

    /// <summary>Runs frames for up to this long or until the game ends, calling each after every frame.</summary>
    public static void Frames(float seconds, Action each)
    {
        // The loop allows seconds × 60 frames, for example 300 for 5 s. It stops early once the
        // game is over, and the callback is not called after that.
        for (int i = 0; i < seconds * 60 && GameManager.Instance.GameState != GameState.GameOver; i++)
        {
            // Each pass advances the game by exactly one 1/60 s frame.
            Host.Wait(1f / 60f);
            each();
        }
    }
}
