/*
 * Checks the logging calls and small scene behaviours through TestHost, which boots the game, runs
 * scripted commands such as scene, wait, draw, press and show, and captures log lines. Each test
 * calls TestHost.Boot, then either loads a scene that holds the part or loads LevelEditor and
 * builds bare GameObjects carrying the component under test. Simulated waits drive their timers
 * and coroutines. Assertions then read captured lines, sprite names, the last one-shot clip,
 * transforms or the text a show command returns. ShowAdFollowsItsZone swaps shared static ad state
 * and puts it back in a finally block, so later tests see the booted manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriveLio.Promotion;
using PriveLio.Store;
using UnityEngine;
using WellaZo;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>LogManager and the small parts: through the scenes that hold them, else on objects built here in the quiet LevelEditor scene.</summary>
public class PartsTests
{
    /// <summary>
    /// Name of the clip last played as a one-shot on the SoundController's AudioSource, or null
    /// when none has played; the sound tests compare it after a wait.
    /// </summary>
    static string LastSound() => SoundController.Instance.GetComponent<AudioSource>().lastOneShot?.name;

    [Fact]
    public void LogManagerLogsScenesPopupsAndBootTimeOnce()
    {
        TestHost.Boot();
        // The assertions below work on the lines TestHost captures while this callback runs.
        List<string> lines = TestHost.Logs(() =>
        {
            LogManager.ChangeTo("FirstScene");
            LogManager.ShowPopup("SettingPopup");
            // OnDidEnterScene is called twice on purpose: the Single check below proves the
            // boot-time line is written only once across both calls.
            LogManager.OnDidEnterScene();
            LogManager.OnDidEnterScene();
        });

        Assert.Contains("[Flurry] FirstScene", lines);
        Assert.Contains("[Flurry] SettingPopup", lines);
        Assert.Single(lines, line => line.StartsWith("[DWATT] BootTime: "));
    }

    [Fact]
    public void SendClearLogLogsTheWinAndTheItemsInUse()
    {
        TestHost.Boot();
        // One stroke on PlayScene's level, then five seconds for play to finish so the clear is
        // logged.
        List<string> lines = TestHost.Logs(() => TestHost.Run("scene PlayScene", "draw 204 810 1500 324", "wait 5"));

        // The clear line must start with state 1 and end with ", 1, 0", and it must appear exactly
        // once; its middle fields are not checked.
        Assert.Single(lines, line => line.StartsWith("[DWATT] ClearState: 1, ") && line.EndsWith(", 1, 0"));
        Assert.Contains("[DWATT] UsingItems: 1, 0, 0, 0", lines);
    }

    /// <summary>
    /// Cases: a zone with no delay shows at once; a 0.5 s delay locks the scene first and shows
    /// within the wait; the rich flag blocks the ad; no zone (null Config) blocks it too.
    /// </summary>
    [Theory]
    [InlineData(true, false, 0f, true)]
    [InlineData(true, false, 0.5f, true)]
    [InlineData(true, true, 0f, false)]
    [InlineData(false, false, 0f, false)]
    public void ShowAdFollowsItsZone(bool zone, bool rich, float delay, bool shown)
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        // The booted manager is kept for the finally block; a fresh one is used so
        // InterstitialsShown starts from zero.
        AdManagerV3 booted = PriveLio.Context.AdManager;
        PriveLio.Context.AdManager = new AdManagerV3();
        PriveLio.Context.AdManager.Run();
        AdManagerV3.Config = zone ? new AdConfig { DefaultDelay = delay } : null;
        PlayerPrefs.SetInt(UncleBill.RichKey, rich ? 1 : 0);
        try
        {
            List<string> lines = TestHost.Logs(() =>
            {
                LogManager.ShowAd("LevelEnd");
                // Checked right after the call. With delay 0.5 and shown true, the scene is locked
                // and the count is not yet 1; with delay 0 the count is already 1 and nothing is
                // locked.
                Assert.Equal(shown && delay > 0, Scene.IsLocked);
                Assert.Equal(shown && delay == 0, PriveLio.Context.AdManager.InterstitialsShown == 1);
                // One second covers the 0.5 s delay, after which the lock must be gone and the
                // shown line logged.
                TestHost.Run("wait 1");
            });

            Assert.False(Scene.IsLocked);
            Assert.Equal(shown, lines.Contains("[Ads] interstitial 'LevelEnd': shown"));
        }
        finally
        {
            // Restored even when an assertion fails, because Config and Context.AdManager are
            // shared static state.
            AdManagerV3.Config = new AdConfig();
            PriveLio.Context.AdManager = booted;
        }
    }

    [Theory]
    [InlineData(SystemLanguage.Portuguese, "PorNote")]
    [InlineData(SystemLanguage.English, "EngNote")]
    public void TiltNotificationShowsTheNoteInThePhonesLanguage(SystemLanguage language, string note)
    {
        TestHost.Boot();
        // Set before the scene command runs, so the scene starts under this language.
        Application.systemLanguage = language;
        // The coin balance is set so the tilt press can go through and show the sign.
        PlayerPrefs.SetInt(ReferenceBook.COIN, 100);

        string shown = TestHost.Run("scene PlayScene", "wait 0.1", "press TiltButton TiltingActivation", "show TiltSign");

        Assert.Contains(note, shown);
        // The other language's note must be absent, so exactly one note is shown.
        Assert.DoesNotContain(note == "PorNote" ? "EngNote" : "PorNote", shown);
    }

    [Fact]
    public void PanelLightBlinksEverySecond()
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        // The sprite name is set before the blinking component is added, so it starts from bulb_1.
        UISprite bulb = new GameObject("Bulb").AddComponent<UISprite>();
        bulb.spriteName = "bulb_1";
        bulb.gameObject.AddComponent<randomPanelLights>();

        // 1.1 s rather than 1 gives the first toggle room to happen; one more second flips it
        // back, so the light alternates between two names.
        TestHost.Run("wait 1.1");
        Assert.Equal("bulb_2", bulb.spriteName);
        TestHost.Run("wait 1");
        Assert.Equal("bulb_1", bulb.spriteName);
    }

    [Fact]
    public void IntroPanelPlaysTheSeedDropSounds()
    {
        TestHost.Boot();
        // By 1.2 s the first seed-drop clip has played, and 0.6 s later the second one has
        // replaced it as the last one-shot.
        TestHost.Run("scene FirstScene", "wait 1.2");
        Assert.Equal("introDroppingSeed", LastSound());
        TestHost.Run("wait 0.6");
        Assert.Equal("introDroppingSeed2", LastSound());
    }

    [Theory]
    [InlineData("PlaySoundPangSound", "pot_Upgrade")]
    [InlineData("PlaySoundPopup", "popup")]
    [InlineData("PlaySoundSharala", "Shalara")]
    public void AnimationEventsPlayTheirSounds(string animationEvent, string sound)
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        GameObject effect = new GameObject("Effect");
        effect.AddComponent<PlaySoundWithAnimation>();
        Animator animator = effect.AddComponent<Animator>();
        // The event is attached at 0.5 into the play state, so the one-second wait reaches it and
        // PlaySoundWithAnimation plays the clip that goes with that event name.
        animator.AddState("play", 1f, false, (0.5f, animationEvent));
        animator.Play("play");

        TestHost.Run("wait 1");

        Assert.Equal(sound, LastSound());
    }

    [Fact]
    public void IntroManagerFadesItsScreenOutThenTurnsItAndItsCameraOff()
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        IntroManager intro = new GameObject("Intro").AddComponent<IntroManager>();
        intro.fadeScreen = new GameObject("FadeScreen");
        intro.fadeScreen.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        // The fade screen starts inactive and fully transparent, so the first check shows the
        // component turned it on itself.
        intro.fadeScreen.SetActive(false);
        intro.ourCamera = new GameObject("IntroCamera").AddComponent<Camera>();

        TestHost.Run("wait 0.1");
        Assert.True(intro.fadeScreen.activeSelf);
        // Fadeout is started by hand. The checks trace it on a running clock: alpha near full at
        // 0.6 s and about half at 1.0 s, the screen off by 1.6 s, and the camera still on then but
        // off by 1.9 s.
        intro.Fadeout();
        TestHost.Run("wait 0.6");
        Assert.InRange(intro.fadeScreen.GetComponent<SpriteRenderer>().color.a, 0.8f, 1f);
        TestHost.Run("wait 0.4");
        Assert.InRange(intro.fadeScreen.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);
        TestHost.Run("wait 0.6");
        Assert.False(intro.fadeScreen.activeSelf);
        Assert.True(intro.ourCamera.gameObject.activeSelf);
        TestHost.Run("wait 0.3");
        Assert.False(intro.ourCamera.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 3)]
    public void SeedShowsItsCharactersFaceOnEitherSide(bool trial, int character)
    {
        TestHost.Boot();
        // The trial case makes the seed wear character 3 through the free-trial path; otherwise
        // character 0 is expected.
        if (trial)
        {
            Director.currentFreeType = Director.FREE_TRY_TYPE.CHARACTER;
            Director.Instance.freeTrialItemIndex = character;
        }

        string face = TestHost.Run("scene PlayScene", "wait 0.1", "show Face");
        Transform faceObject = GameObject.Find("Face").transform;
        string right = TestHost.Run("press Seed(Clone) SetRightSideFace", "show Face");
        // Read between the two presses because the left-side press sets the x scale back to 1.
        float rightScale = faceObject.localScale.x;
        string left = TestHost.Run("press Seed(Clone) SetLeftSideFace", "show Face");

        // Expected sprite is the character's item_name with "hit" appended, at the seed's starting
        // offset.
        Assert.Contains("Face (-6, 3.5) sprite=" + ReferenceBook.characterItems[character].item_name + "hit", face);
        Assert.StartsWith("Face (8, -15.5)", right);
        Assert.Equal(-1f, rightScale);
        Assert.StartsWith("Face (-18, -15.5)", left);
        Assert.Equal(1f, faceObject.localScale.x);
    }

    [Theory]
    [InlineData("Ball", true)]
    [InlineData("Seed", false)]
    public void LanturnSwitchFlattensAwayWhenTheBallHitsIt(string tag, bool gone)
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        GameObject lantern = new GameObject("LanturnSwitch");
        // The ball starts 1 unit above a 2 by 0.5 box and has a Rigidbody2D, so gravity drops it
        // onto the lantern.
        lantern.AddComponent<BoxCollider2D>().size = new Vector2(2f, 0.5f);
        lantern.AddComponent<LanturnSwitch>();
        // Only the tag differs between cases: a Ball must flatten the lantern, while a Seed-tagged
        // body leaves it alone.
        GameObject ball = new GameObject("Ball") { tag = tag };
        ball.transform.position = new Vector3(0, 1, 0);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;

        TestHost.Run("wait 0.6");
        // Half a second in, a Ball hit has started shrinking the y scale. After another 0.6 s the
        // object is destroyed, and Unity's null check on destroyed objects makes lantern == null
        // true.
        Assert.Equal(gone, lantern.transform.localScale.y < 1f);
        TestHost.Run("wait 0.6");
        Assert.Equal(gone, lantern == null);
    }

    [Fact]
    public void PremiumFeaturesManagerKeepsOneCopy()
    {
        TestHost.Boot();
        PremiumFeaturesManager first = PremiumFeaturesManager.Instance;

        TestHost.Run("scene IntroScene", "wait 0.1");

        // Loading IntroScene must not leave a second copy: exactly one instance exists, and it is
        // the one made at boot.
        Assert.Same(first, Object.FindObjectsOfType<PremiumFeaturesManager>().Single());
        Assert.Same(first, PremiumFeaturesManager.Instance);
    }

    [Fact]
    public void NotEnoughCoinPopupSlidesInAndOut()
    {
        TestHost.Boot();
        TestHost.Run("scene FirstScene", "wait 0.1");

        // The skip-level press without enough coins opens the popup, and after 0.5 s its Bg and
        // Panel sit at (0, 0).
        string shown = TestHost.Run("press LevelSelectionUIManager PushSkipLevelBtn", "wait 0.5", "show NotEnoughCoinPopup");
        string gone = TestHost.Run("wait 1.8", "show NotEnoughCoinPopup");

        Assert.Contains("  Bg (0, 0)", shown);
        Assert.Contains("  Panel (0, 0)", shown);
        // 1.8 s later show returns the root line alone, so Bg and Panel are no longer listed.
        Assert.Equal("NotEnoughCoinPopup (0, 0)\n", gone);
    }
}
