/*
 * Plays the game's menu jobs the way a player does. Menu writes a player's saved state (star
 * records, solved list, coins, pot, missions) and boots to the menu. Each test then presses named
 * buttons, waits engine seconds and reads what Show prints for named objects. Shown treats output
 * starting with "no active object" as hidden, Stars counts Star lines under MainScreen, and Coins,
 * Pot and Missions read stored values back, so the assertions check both the screen and what was
 * saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using WellaZo;
using Xunit;

/// <summary>Shared steps of the menu tests: a player's saved state, the menu, what it shows, the log.</summary>
static class Menu
{
    /// <summary>Boots a player with these solved levels (stars as given, else three each) and coins, and waits out the intro.</summary>
    public static void Open(int solved, int coins = 0, params int[] stars)
    {
        TestHost.Boot();
        // The state is written after Boot but before the 10 s wait, so the menu that appears once
        // the intro is over reads it.
        Prefs(solved, coins, stars);
        TestHost.Run("wait 10");
    }

    public static void Prefs(int solved, int coins = 0, params int[] stars)
    {
        int[] all = new int[3000];
        // Each of the 3000 slots holds the stars of one level, and levels past solved stay at 0.
        // Prefs(5, 0, 3, 1) gives stars 3, 1, 3, 3, 3 to levels 1 to 5.
        for (int i = 0; i < solved; i++) all[i] = i < stars.Length ? stars[i] : 3;
        PlayerPrefsX.SetIntArray(ReferenceBook.STAR_RECORD, all);
        PlayerPrefs.SetInt(ReferenceBook.MAX_SOLVED_LEVEL, solved);
        // Written as "1;2;…;n", the same semicolon form the solved-level tests read back.
        PlayerPrefs.SetString("LevelsSolved", string.Join(";", Enumerable.Range(1, solved)));
        PlayerPrefs.SetInt(ReferenceBook.COIN, coins);
    }

    public static string Show(string name) => TestHost.Run("show " + name);
    public static bool Shown(string name) => !Show(name).StartsWith("no active object");
    /// <summary>
    /// Multiline anchors with leading whitespace count indented lines that name Star followed by a
    /// digit, one for each star drawn.
    /// </summary>
    public static int Stars() => Regex.Matches(Show("MainScreen"), @"^\s+Star\d", RegexOptions.Multiline).Count;
    public static int Coins => ReferenceBook.CoinInt;

    public static GrowingData Pot => DataSaver.loadData<GrowingData>(ReferenceBook.GROWING_DATA_NAME);
    public static DailyMissionData Missions => DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);

    /// <summary>Saves a pot whose stage started this many hours ago.</summary>
    public static void SavePot(bool gold, int level, double hoursAgo, int ads = 0)
    {
        var pot = new GrowingData(gold) { growingLevel = level, adWatchingTimes = ads };
        pot.growingStartTime = DateTime.Now.AddHours(-hoursAgo).ToString();
        DataSaver.saveData(pot, ReferenceBook.GROWING_DATA_NAME);
    }

    /// <summary>
    /// Reads 100 flags, defaulting to false, and indexes them by item number.
    /// </summary>
    public static bool Owns(int character) => PlayerPrefsX.GetBoolArray(ReferenceBook.HAVING_CHARACTERS, false, 100)[character];
}

/// <summary>One test a menu job, run the way a player runs it through the scenes the start program builds.</summary>
public class MenuTests
{
    [Fact]
    public void BootStartsServicesOnceAndSendsNewPlayerFromIntroIntoLevelOne()
    {
        // Emptying the character list first shows that boot fills it, with 40 items afterwards.
        ReferenceBook.characterItems.Clear();
        string scenes = "";
        List<string> lines = TestHost.Logs(() =>
        {
            TestHost.Boot();
            scenes = TestHost.Run("scene", "wait 4", "scene", "wait 6", "scene");
        });

        // A new player goes from the intro to FirstScene after 4 s, and then on into PlayScene 6 s
        // later.
        Assert.Equal("IntroScene\nFirstScene\nPlayScene\n", scenes);
        Assert.Contains("[Facebook] app activated", lines);
        Assert.Contains("[Ads] run", lines);
        Assert.Single(lines, line => line.StartsWith("[Notifications] scheduled #1"));
        Assert.Equal(40, ReferenceBook.characterItems.Count);

        Director.isGameStarted = false;
        // Clearing Director.isGameStarted and booting again through Host.Boot must not schedule
        // notification #1 a second time.
        lines = TestHost.Logs(() => { Host.Boot(Application.persistentDataPath); TestHost.Run("wait 4"); });
        Assert.DoesNotContain(lines, line => line.StartsWith("[Notifications] scheduled #1"));
    }

    [Fact]
    public void LevelMenuShowsFirstUnsolvedLevelAndJumpsToLevelsBelowThreeStars()
    {
        // Levels 1 to 5 are solved with 3, 1, 3, 3 and 2 stars, so the menu opens on unsolved
        // level 6 with jumps back to levels that have fewer than three stars.
        Menu.Open(5, 0, 3, 1, 3, 3, 2);
        Assert.Contains("label=\"Level 6\"", Menu.Show("LevelText"));
        Assert.Contains("sprite=6", Menu.Show("ScreenShot"));
        Assert.True(Menu.Shown("ToBefore") && Menu.Shown("SkipLevelBtn") && Menu.Shown("NotThreeStarLevelBefore"));
        Assert.False(Menu.Shown("ToNext") || Menu.Shown("NotThreeStarLevelNext"));

        TestHost.Run("press LevelSelectionUIManager PushBeforeLevelButton");
        Assert.Contains("label=\"Level 5\"", Menu.Show("LevelText"));
        // Level 5 shows its 2 stars. From there the previous level below three stars is 2, with 1
        // star; the next is 5 again, and unsolved level 6 shows 0 stars.
        Assert.Equal(2, Menu.Stars());
        Assert.True(Menu.Shown("ToNext"));

        TestHost.Run("press LevelSelectionUIManager PushNotThreeStarLevelBeforeBtn");
        Assert.Contains("label=\"Level 2\"", Menu.Show("LevelText"));
        Assert.Equal(1, Menu.Stars());

        TestHost.Run("press LevelSelectionUIManager PushNotThreeStarLevelNextBtn");
        Assert.Contains("label=\"Level 5\"", Menu.Show("LevelText"));
        TestHost.Run("press LevelSelectionUIManager PushNextLevelButton");
        Assert.Contains("label=\"Level 6\"", Menu.Show("LevelText"));
        Assert.Equal(0, Menu.Stars());
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void SkipLevelTakesHundredCoinsAndMovesOnOneLevel(int coins, bool enough)
    {
        Menu.Open(2, coins);
        TestHost.Run("press LevelSelectionUIManager PushSkipLevelBtn");
        // Exactly 100 coins is enough; 99 opens NotEnoughCoinPopup instead of the skip panel.
        Assert.Equal(!enough, Menu.Show("NotEnoughCoinPopup").Contains("Panel"));
        Assert.Equal(enough, Menu.Shown("SkipLevelPanel"));

        // With enough coins, Yes spends 100, marks level 3 solved and moves the menu from level 3
        // to 4. Otherwise nothing changes.
        TestHost.Run("press SkipLevelPanel Yes", "wait 1");

        Assert.Contains(enough ? "Level 4" : "Level 3", Menu.Show("LevelText"));
        Assert.Equal(enough ? coins - 100 : coins, Menu.Coins);
        Assert.Equal(enough ? 3 : 2, PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL));
        Assert.False(Menu.Shown("SkipLevelPanel"));
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndSendFeedback()
    {
        Menu.Open(1);
        // The music source is taken once so that its playing state can be checked across the
        // toggles.
        AudioSource music = SoundController.Instance.AudioSource;
        Assert.Contains("audio=background", Menu.Show("SoundController"));
        TestHost.Run("press LevelSelectionUIManager ShowSettingPopup", "wait 1");
        Assert.Contains("BtnSoundOn", Menu.Show("SettingUI"));

        TestHost.Run("press SettingUI ToggleSFX", "press SettingUI ToggleMusic");
        string shown = Menu.Show("SettingUI");
        Assert.Contains("BtnSoundOff", shown);
        Assert.Contains("BtnMusicOff", shown);
        // Music off stops the background source; music on restarts it with the background clip.
        Assert.False(music.isPlaying);

        TestHost.Run("press SettingUI ToggleMusic");
        Assert.Contains("BtnMusicOn", Menu.Show("SettingUI"));
        Assert.True(music.isPlaying);
        Assert.Same(SoundController.Instance.background.clip, music.clip);

        List<string> lines = TestHost.Logs(() => TestHost.Run("press SettingUI SendFeedBackBtn"));
        // The feedback button composes a mail to FeedbackAddress, seen through the [Mail] log
        // line.
        Assert.Contains(lines, line => line.StartsWith("[Mail] compose to " + SeltaVex.Share.FeedbackAddress));

        TestHost.Run("press LevelSelectionUIManager CloseSettingPopup", "wait 1");
        Assert.False(Menu.Shown("SettingUI"));

        TestHost.Run("press LevelSelectionUIManager PlayGame", "wait 4", "press GameplayUI GoToHomeWithoutLog", "wait 6");
        // After playing a level and going home, the sound controller plays the background track
        // again.
        Assert.Contains("audio=background", Menu.Show("SoundController"));
    }

    [Theory]
    [InlineData("No", false)]
    [InlineData("Yes", true)]
    public void QuitPopupClosesOrQuits(string answer, bool quits)
    {
        Menu.Open(1);
        // Init opens the popup at (0, 0) with QuitBlocker over the menu.
        TestHost.Run("press QuitPopup Init", "wait 1");
        Assert.Contains("Panel (0, 0)", Menu.Show("QuitPopup"));
        Assert.True(Menu.Shown("QuitBlocker"));

        TestHost.Run("press QuitPopup " + answer, "wait 1");

        Assert.Equal(quits, Application.isQuitting);
        // Cleared here so that later tests start with isQuitting false.
        Application.isQuitting = false;
        Assert.False(Menu.Shown("QuitPopup"));
    }

    [Fact]
    public void ItemShopBuysUsesAndPreviewsBackgroundMusic()
    {
        // With 120 coins, Rainbow costs more than that. The line two steps on costs 50, leaving
        // 70, and is used at once; the next character costs another 50, leaving 20.
        Menu.Open(1, 120);
        TestHost.Run("press LevelSelectionUIManager PushBrushBtn", "wait 1");
        Assert.Contains("UsingBtn", Menu.Show("SelectBasicPart"));

        TestHost.Run("press ItemSettingUI PushBeforeButton", "press ItemSettingUI PushBuyButton");
        Assert.Contains("label=\"Rainbow\"", Menu.Show("ItemName"));
        Assert.Contains("Panel", Menu.Show("NotEnoughCoinPopup"));

        TestHost.Run("press ItemSettingUI PushNextButton", "press ItemSettingUI PushNextButton", "press ItemSettingUI PushBuyButton");
        Assert.Equal(70, Menu.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt(ReferenceBook.USING_LINE));
        Assert.Contains("UsingBtn", Menu.Show("SelectBasicPart"));

        TestHost.Run("press ItemSettingUI PushBeforeButton");
        // The line already owned shows Use rather than Using, and using it sets USING_LINE back to
        // 0.
        Assert.Contains("UseBtn", Menu.Show("SelectBasicPart"));
        TestHost.Run("press ItemSettingUI PushUseButton");
        Assert.Equal(0, PlayerPrefs.GetInt(ReferenceBook.USING_LINE));

        TestHost.Run("press ItemSettingUI SelectCharacterTab", "press ItemSettingUI PushNextButton", "press ItemSettingUI PushBuyButton");
        Assert.Equal(1, PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER));
        Assert.Equal(20, Menu.Coins);

        AudioSource preview = UnityEngine.Object.FindObjectOfType<ItemSettingPenelManager>().audioPlayer;
        AudioSource music = SoundController.Instance.AudioSource;
        // Browsing a background plays its music through the panel's own preview source while the
        // background music stops; the listener volume is at 1 a second later.
        TestHost.Run("press ItemSettingUI SelectBGTab", "press ItemSettingUI PushNextButton");
        Assert.Equal("bgm_PURPLE_SKY", preview.clip.name);
        Assert.True(preview.isPlaying && !music.isPlaying);
        TestHost.Run("wait 1");
        Assert.Equal(1f, AudioListener.volume);

        TestHost.Run("press ItemSettingUI SelectStoreTab");
        Assert.False(Menu.Shown("SelectBasicPart"));
        Assert.True(Menu.Shown("StorePopup"));

        // Closing while a preview plays stops it and plays the background clip again on the sound
        // controller's source.
        TestHost.Run("press ItemSettingUI SelectBGTab", "press ItemSettingUI PushNextButton", "press ItemSettingUI Close", "wait 1");
        Assert.False(Menu.Shown("ItemSettingUI"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(music.isPlaying && !preview.isPlaying);
        Assert.Same(SoundController.Instance.background.clip, music.clip);
    }

    [Fact]
    public void StoreAsksBillingWhichAnswersUnpaid()
    {
        Menu.Open(1, 5);
        TestHost.Run("press LevelSelectionUIManager PushBrushBtn", "press ItemSettingUI SelectStoreTab", "wait 0.1");
        // Five coin packs are listed, and the store text includes 2065.
        Assert.Equal(5, Regex.Matches(Menu.Show("StoreUI"), "CoinPack").Count);
        Assert.Contains("text=\"2065\"", Menu.Show("StoreUI"));

        List<string> lines = TestHost.Logs(() => TestHost.Run("press StorePopup BuyCoins StoreItem_COIN_35",
            "press StorePopup BuyAdsFree", "press StorePopup RestoreBtn", "press CoinPack(Clone) Press", "wait 1"));

        // With the default store, both purchases are logged as not paid and the restore finds
        // nothing. Coins stay at 5, ads stay on, the loading panel is gone and the remove-ads item
        // still shows.
        Assert.Contains(lines, line => line.StartsWith("[Billing]") && line.EndsWith(".35coins (consumable): not paid"));
        Assert.Contains(lines, line => line.StartsWith("[Billing]") && line.EndsWith(".adfree: not paid"));
        Assert.Contains("[Billing] restore: nothing", lines);
        Assert.Single(lines, line => line.StartsWith("[Billing] coins"));
        Assert.Equal(5, Menu.Coins);
        Assert.False(ReferenceBook.isAdFree);
        Assert.False(Menu.Shown("LoadingPanel"));
        Assert.True(Menu.Shown("StoreItem_REMOVE_AD"));
    }

    [Fact]
    public void DailyRewardClaimAddsCoinsAndRecordsTheDay()
    {
        Menu.Open(6, 5);
        string shown = Menu.Show("DailyRewardPopup");
        // Six solved levels and no claim record bring up Day 1, worth 10 coins: 5 + 10 = 15 after
        // claiming, with day index 0 stored and a claim time under a minute old.
        Assert.Contains("label=\"Day 1\"", shown);
        Assert.Contains("label=\"10\"", shown);

        TestHost.Run("press DailyRewardPopup PushGetBtn");

        Assert.Equal(15, Menu.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt(ReferenceBook.LAST_DAILY_REWARD_NUM, -1));
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(ReferenceBook.LAST_DAILY_REWARD_TIME)) < TimeSpan.FromMinutes(1));
        Assert.False(Menu.Shown("DailyRewardPopup"));
    }

    [Fact]
    public void GrowingPotIsMadeShortenedWateredAndGrows()
    {
        Menu.Open(1, 500);
        TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 1");
        Assert.True(Menu.Shown("BeforeGrowingPanel"));

        TestHost.Run("press GrowingTab PushMakingPotAdBtn", "wait 2");
        // The pot made by ad starts as a plain pot shown at PotStage3.
        Assert.Contains("PotStage3(Clone)", Menu.Show("GrowingTab"));
        Assert.True(Menu.Pot.isGrowing && !Menu.Pot.isGoldPot);
        Assert.True(Menu.Shown("AdVideoButton"));

        TestHost.Run("press GrowingTab PushAdWatctBtnToShortenGrowingTime", "press GrowingTab PushAdWatctBtnToShortenGrowingTime", "wait 1");
        // Notification 2 tracks the stage. After two ad watches it fires 7.9 to 8 hours out, and
        // 80 coins pays for the rest at one coin per six minutes, rounded up.
        double hours = (Device.LocalNotifications.Pending[2].FireTime - DateTime.Now).TotalHours;
        Assert.InRange(hours, 7.9, 8);
        Assert.Contains("label=\"80\"", Menu.Show("CoinUseButton"));

        TestHost.Run("press GrowingTab PushUseCoinForTime", "wait 1");
        Assert.Contains("label=\"80\"", Menu.Show("TimePrice"));
        TestHost.Run("press GrowingTab UseCoin", "wait 1");
        // Paying 80 of 500 coins leaves 420 and offers watering, which moves the pot to PotStage4
        // and growingLevel 1.
        Assert.Equal(420, Menu.Coins);
        Assert.True(Menu.Shown("WateringButton"));

        TestHost.Run("press GrowingTab Watering", "wait 3");
        Assert.Contains("PotStage4(Clone)", Menu.Show("GrowingTab"));
        Assert.Equal(1, Menu.Pot.growingLevel);
        Assert.True(Menu.Shown("AdVideoButton"));

        TestHost.Run("press GrowingPopup Close", "wait 1", "scene FirstScene", "wait 1");
        // Right after watering there is no watering icon; a stage saved as started 13 hours ago
        // brings it back after a reload.
        Assert.False(Menu.Shown("WateringNotifyingIcon"));
        Menu.SavePot(false, 1, 13);
        TestHost.Run("scene FirstScene", "wait 1");
        Assert.True(Menu.Shown("WateringNotifyingIcon"));
    }

    [Fact]
    public void FreePotFromLevelSixPopupIsWateredHarvestedThenDailyRewardShows()
    {
        Menu.Open(5);
        // Solving level 6 and going home brings up the free-pot navigation popup. Confirming it
        // gives a gold pot ready for watering, and the daily reward waits until the growing popup
        // closes.
        TestHost.Run("press LevelSelectionUIManager PlayGame", "wait 4", "draw 96 864 582 151", "wait 5",
            "press GameplayUI GoToHomeWithoutLog", "wait 1", "press GrowingPotNaviPopup PushOK", "wait 3");
        Assert.True(Menu.Shown("GrowUpYourPotPopup"));
        Assert.False(Menu.Shown("DailyRewardPopup"));

        TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 3");
        Assert.True(Menu.Pot.isGoldPot);
        Assert.Contains("Finger", Menu.Show("WateringButton"));

        TestHost.Run("press GrowingTab Watering", "wait 3", "press GrowingTab PushGetButton", "wait 6");
        Assert.Single(ReferenceBook.characterItems, item => item.item_isGoldPot && Menu.Owns(item.item_num));
        // The harvest also removes the stage notification, key 2.
        Assert.False(Device.LocalNotifications.Pending.ContainsKey(2));

        TestHost.Run("press GrowingPopup Close", "wait 1");
        Assert.Contains("label=\"Day 1\"", Menu.Show("DailyRewardPopup"));
    }

    [Fact]
    public void CollectionPagesBuyAndUseSeeds()
    {
        // With 60 coins, seed 1 costs 50, leaves 10 and is put to use at once; seed 2 is then out
        // of reach.
        Menu.Open(1, 60);
        TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 1", "press GrowingPopup PushCollectionTab");
        Assert.Contains("UsingBtn", Menu.Show("Cell0"));
        Assert.Contains("label=\"50\"", Menu.Show("Cell1"));

        TestHost.Run("press Cell1 BuySeed");
        Assert.Equal(10, Menu.Coins);
        Assert.True(Menu.Owns(1));
        Assert.Equal(1, PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER));
        Assert.Contains("UsingBtn", Menu.Show("Cell1"));

        TestHost.Run("press Cell2 BuySeed", "wait 0.1");
        Assert.Contains("Panel", Menu.Show("NotEnoughCoinPopup"));
        Assert.False(Menu.Owns(2));

        TestHost.Run("press Cell0 UseSeed");
        Assert.Equal(0, PlayerPrefs.GetInt(ReferenceBook.USING_CHARACTER));

        TestHost.Run("press CollectionTab PushNextButton");
        Assert.Contains("label=\"Niel\"", Menu.Show("Cell0"));
        // One page forward shows Niel; two pages back from there show Nerdy Avo with a blank
        // button.
        TestHost.Run("press CollectionTab PushBeforeButton", "press CollectionTab PushBeforeButton");
        Assert.Contains("label=\"Nerdy Avo\"", Menu.Show("Cell0"));
        Assert.Contains("BlankBtn", Menu.Show("Cell0"));
    }

    [Fact]
    public void DailyMissionsAreCompletedByPlayAndPayCoins()
    {
        Menu.Open(1, 5);
        // A fresh box shows a time label in hh:mm:ss form.
        Assert.Matches(@"label=""\d\d:\d\d:\d\d""", Menu.Show("DailyMissionBox"));
        DailyMissionData missions = Menu.Missions;
        // Second mission seed 0, third mission level 1 and a stage started 13 hours ago: winning
        // level 1 with three stars and then watering should complete all three missions.
        missions.secondMissionType = (int)DailyMissionManager.SECOND_MISSION.SEED;
        missions.secondMissionTargetNum = 0;
        missions.thirdMissionLevelNum = 1;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        Menu.SavePot(false, 0, 13);

        // The menu first steps back from level 2 to level 1 before playing it.
        TestHost.Run("press LevelSelectionUIManager PushBeforeLevelButton", "press LevelSelectionUIManager PlayGame", "wait 4",
            "draw 204 810 1500 324", "wait 5", "press GameplayUI GoToHome", "wait 5",
            "press LevelSelectionUIManager ShowGrowingPopup", "wait 2", "press GrowingTab Watering", "wait 3", "press GrowingPopup Close", "wait 1");
        Assert.True(Menu.Missions.isWateringCompleted && Menu.Missions.isSecondMissionComplete && Menu.Missions.isThirdMissionComplete);
        Assert.Contains("Touch Me!", Menu.Show("DailyMissionBox"));

        PlayerPrefs.SetInt(ReferenceBook.DAILY_MISSION_DAYS, 7);
        TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1");
        string shown = Menu.Show("MissionPart");
        Assert.Equal(3, Regex.Matches(shown, "CheckSign").Count);
        Assert.Contains("Win with Avo", shown);
        Assert.Contains("Get 3 stars at level 1", shown);
        Assert.Contains($"label=\"{missions.reward}\"", Menu.Show("GetBtn"));

        TestHost.Run("press DailyMissionPopup PushGetBtn", "wait 3");

        // Claiming pays the reward once and counts one more mission day, from 7 to 8.
        Assert.Equal(5 + missions.reward, Menu.Coins);
        Assert.True(Menu.Missions.isRewardReceived);
        Assert.Equal(8, PlayerPrefs.GetInt(ReferenceBook.DAILY_MISSION_DAYS));
        Assert.False(Menu.Shown("DailyMissionBox") || Menu.Shown("DailyMissionPopup"));
    }

    [Fact]
    public void SeedWheelSpinsAgainThroughAnAdAndGivesTheSeed()
    {
        Menu.Open(1);
        DailyMissionData missions = Menu.Missions;
        missions.isWateringCompleted = missions.isSecondMissionComplete = missions.isThirdMissionComplete = true;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);

        TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1");
        Assert.False(Menu.Shown("MissionPart"));
        // Twelve seconds lets the wheel stop. An extra spin pressed without a video does nothing,
        // and with a video it brings back the wheel's start button.
        TestHost.Run("press DailyMissionPopup PushStartBtn", "wait 12");
        AdManagerV3.VideoAvailable = false;
        TestHost.Run("press DailyMissionPopup PushOneMoreTimeBtn");
        AdManagerV3.VideoAvailable = true;
        TestHost.Run("press DailyMissionPopup PushOneMoreTimeBtn", "wait 2");
        Assert.True(Menu.Shown("WheelStartBtn"));

        TestHost.Run("press DailyMissionPopup PushStartBtn", "wait 12");
        // The won seed is looked up by its shown name and must be one that is not on sale.
        string name = Regex.Match(Menu.Show("SeedNameText"), "label=\"(.*)\"").Groups[1].Value;
        Item seed = ReferenceBook.characterItems.Single(item => item.item_showing_name == name);
        Assert.False(seed.item_isOnSale);

        TestHost.Run("press DailyMissionPopup PushGetThisSeedBtn", "wait 4");

        Assert.True(Menu.Owns(seed.item_num));
        // Taking the seed counts the first mission day and marks the reward received.
        Assert.Equal(1, PlayerPrefs.GetInt(ReferenceBook.DAILY_MISSION_DAYS));
        Assert.True(Menu.Missions.isRewardReceived);
        Assert.False(Menu.Shown("DailyMissionPopup") || Menu.Shown("DailyMissionBox"));

        // Later days in the same session: the wheel again, then the list with no second mission, then with one.
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        // Saving the copy loaded earlier, still unclaimed, brings the wheel back again; a second
        // seed makes day 2.
        TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1", "press DailyMissionPopup PushStartBtn", "wait 12",
            "press DailyMissionPopup PushGetThisSeedBtn", "wait 4");
        Assert.Equal(2, PlayerPrefs.GetInt(ReferenceBook.DAILY_MISSION_DAYS));
        missions.isWateringCompleted = false;
        // Type -1 hides the second-mission row; type 0 shows it once the popup is reopened.
        missions.secondMissionType = -1;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1");
        Assert.True(Menu.Shown("BackBtn") && !Menu.Shown("SecondMission"));
        missions.secondMissionType = 0;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        TestHost.Run("press DailyMissionPopup Close", "wait 1", "press DailyMissionManager PushDailyMissionBox", "wait 1");
        Assert.True(Menu.Shown("SecondMission"));
    }

    [Fact]
    public void FreeCoinsThroughAdsAndTheCheatButton()
    {
        Menu.Open(1);
        TestHost.Run("press FreeCoinBtn PushFreeCoinBtnOnMainScene", "wait 2");
        int main = Menu.Coins;
        // Each free-coin ad pays 10, 15 or 20 coins, whether from the main screen or from the item
        // popup.
        Assert.Contains(main, new[] { 10, 15, 20 });

        TestHost.Run("press LevelSelectionUIManager PushBrushBtn", "wait 1", "press FreeCoinOnItemPopup PushFreeCoinBtn", "wait 4");
        Assert.Contains(Menu.Coins - main, new[] { 10, 15, 20 });
        Assert.Contains($"label=\"{Menu.Coins}\"", Menu.Show("MovePanel"));
        Assert.False(Menu.Shown("FreeCoinOnItemPopup"));

        TestHost.Run("press LevelSelectionUIManager AddCoinByCheatBtn");
        // The cheat sets the coins to exactly 10000 rather than adding to them.
        Assert.Equal(10000, Menu.Coins);
    }
}
