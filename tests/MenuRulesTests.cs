/*
 * Exercises the menu's rules through booted scenes: first-launch consent, daily reward timing, pot
 * prices and harvests, mission tiers, the mission box, the seed wheel, and paid or free coins.
 * Several tests change shared statics such as BMGDPR.InEU, Application.systemLanguage,
 * AdManagerV3.VideoAvailable and UncleBill.Store, and set them back in finally blocks so that a
 * failing assertion does not carry over into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriveLio.Store;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the menu jobs rest on.</summary>
public class MenuRulesTests
{
    /// <summary>
    /// Answers every purchase as paid, and every restore with only shop.iap.adfree.
    /// </summary>
    sealed class PayingStore : IPurchaseStore
    {
        public void Purchase(string productId, bool consumable, Action<bool> onResult) => onResult(true);
        public void RestoreAllTransactions(Action<string[]> onResult) => onResult(new[] { "shop.iap.adfree" });
    }

    [Theory]
    [InlineData(true, SystemLanguage.English, "[Consent] GDPR agreed")]
    [InlineData(false, SystemLanguage.Korean, "[Consent] terms agreed")]
    [InlineData(false, SystemLanguage.English, null)]
    public void FirstVisitAsksGdprInTheEuAndTermsInKorean(bool eu, SystemLanguage language, string asked)
    {
        try
        {
            // Boot runs inside Logs so that lines written during start-up are captured, and the
            // consent settings are changed before the 8 s wait.
            List<string> lines = TestHost.Logs(() =>
            {
                TestHost.Boot();
                BMGDPR.InEU = eu;
                Application.systemLanguage = language;
                TestHost.Run("wait 8");
            });
            // In the EU only the GDPR dialog is asked. Outside the EU only a Korean system
            // language asks for terms, and English asks nothing. SingleOrDefault also requires at
            // most one consent line.
            Assert.Equal(asked, lines.SingleOrDefault(line => line.StartsWith("[Consent]")));
        }
        finally
        {
            BMGDPR.InEU = false;
            Application.systemLanguage = SystemLanguage.English;
        }
    }

    [Theory]
    [InlineData(5, -1, 0, null)]
    [InlineData(6, 21, 2, null)]
    [InlineData(6, 23, 2, "Day 4")]
    [InlineData(6, 23, 5, "Day 7")]
    [InlineData(6, 23, 6, null)]
    public void DailyRewardNeedsSixLevelsThenComesTwentyTwoHoursAfterTheLastUpToDaySix(int solved, int hoursAgo, int lastDay, string day)
    {
        TestHost.Boot();
        Menu.Prefs(solved);
        // An hoursAgo of -1 leaves no claim recorded at all.
        if (hoursAgo >= 0)
        {
            PlayerPrefs.SetString(ReferenceBook.LAST_DAILY_REWARD_TIME, DateTime.Now.AddHours(-hoursAgo).ToString());
            PlayerPrefs.SetInt(ReferenceBook.LAST_DAILY_REWARD_NUM, lastDay);
        }
        TestHost.Run("wait 10");

        // With 5 levels solved nothing shows. With 6 levels and a claim 21 h ago nothing shows. A
        // claim 23 h ago with stored index 2 shows Day 4 (index + 2), index 5 shows Day 7 and
        // index 6 shows nothing.
        Assert.Equal(day != null, Menu.Shown("DailyRewardPopup"));
        if (day != null) Assert.Contains($"label=\"{day}\"", Menu.Show("DayText"));
    }

    [Theory]
    [InlineData(715.0, 120)]
    [InlineData(479.0, 80)]
    [InlineData(420.5, 71)]
    [InlineData(300.5, 51)]
    [InlineData(3.0, 1)]
    public void CoinPriceOfAStageFollowsTheMinutesLeft(double minutesLeft, int price)
    {
        try
        {
            Menu.Open(1, 500);
            AdManagerV3.VideoAvailable = false;
            // Starting the stage 12 - minutesLeft / 60 hours ago leaves minutesLeft of a
            // twelve-hour stage. The price is one coin per six minutes, rounded up: 715 gives 120,
            // 479 gives 80, 420.5 gives 71, 300.5 gives 51 and 3 gives 1.
            Menu.SavePot(false, 0, 12 - minutesLeft / 60);
            TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 1");

            Assert.Contains($"label=\"{price}\"", Menu.Show("CoinUseLabel"));
            Assert.False(Menu.Shown("AdVideoButton"));
        }
        finally { AdManagerV3.VideoAvailable = true; }
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void PotForCoinsIsGoldAndCostsHundred(int coins, bool made)
    {
        Menu.Open(1, coins);
        TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 1", "press GrowingTab PushMakePotBtnUsingCoin", "wait 2");

        // Exactly 100 coins buys a gold pot at PotStage0 and leaves 0 coins; 99 keeps the coins
        // and opens NotEnoughCoinPopup instead.
        Assert.Equal(made ? 0 : coins, Menu.Coins);
        Assert.Equal(made, Menu.Pot.isGrowing && Menu.Pot.isGoldPot);
        Assert.Equal(made, Menu.Show("GrowingTab").Contains("PotStage0(Clone)"));
        Assert.Equal(!made, Menu.Show("NotEnoughCoinPopup").Contains("Panel"));
    }

    [Theory]
    [InlineData(false, 5, false)]
    [InlineData(true, 7, false)]
    [InlineData(true, 7, true)]
    public void GrownPotShowsOnTheMenuAndHarvestsASeedOfItsKind(bool gold, int lastLevel, bool ownAll)
    {
        TestHost.Boot();
        TestHost.Run("wait 0.1");
        Menu.Prefs(1);
        bool[] owned = new bool[100];
        owned[0] = true;
        // Only character 0 is owned unless ownAll marks every character item; the 100 slots match
        // what Menu.Owns reads back.
        if (ownAll) foreach (Item item in ReferenceBook.characterItems) owned[item.item_num] = true;
        PlayerPrefsX.SetBoolArray(ReferenceBook.HAVING_CHARACTERS, owned);
        // The stage started 13 hours ago, which is long enough for the menu's watering icon to
        // show.
        Menu.SavePot(gold, lastLevel - 1, 13);
        TestHost.Run("wait 10");
        Assert.True(Menu.Shown("WateringNotifyingIcon"));

        TestHost.Run("press LevelSelectionUIManager ShowGrowingPopup", "wait 1", "press GrowingTab Watering", "wait 3");
        Assert.Contains("GrownUpRibbon", Menu.Show("GrowingTab"));
        TestHost.Run("press GrowingTab PushGetButton", "wait 6");

        // The harvest draws from characters that are not on sale and whose gold flag matches the
        // pot's. Afterwards exactly one of them is owned, or all of them when all were owned
        // before.
        IEnumerable<Item> kind = ReferenceBook.characterItems.Where(item => !item.item_isOnSale && item.item_isGoldPot == gold);
        Assert.Equal(ownAll ? kind.Count() : 1, kind.Count(item => Menu.Owns(item.item_num)));
        Assert.False(Menu.Pot.isGrowing);
        Assert.True(Menu.Shown("BeforeGrowingPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt(ReferenceBook.GROWING_TIMES));
    }

    [Theory]
    [InlineData(0, 15, 20)]
    [InlineData(60, 75, 85)]
    [InlineData(130, 145, 155)]
    [InlineData(240, 260, 260)]
    [InlineData(260, -1, -1)]
    public void DailyMissionsFollowTheProgressTier(int cleared, int minLevel, int maxLevel)
    {
        TestHost.Boot();
        PlayerPrefs.SetInt(ReferenceBook.MAX_SOLVED_LEVEL, cleared);
        TestHost.Run("wait 4");
        // Each round deletes the saved mission file and reloads FirstScene, so a new set is drawn;
        // 30 rounds sample the random choices.
        for (int round = 0; round < 30; round++)
        {
            DailyMissionData missions = Menu.Missions;
            // Third-mission level ranges by levels cleared: 0 gives 15–20, 60 gives 75–85, 130
            // gives 145–155 and 240 gives exactly 260. At 260 the level is -1 and the mission
            // already counts as complete.
            Assert.InRange(missions.thirdMissionLevelNum, minLevel, maxLevel);
            Assert.Equal(cleared == 260, missions.isThirdMissionComplete);
            Assert.InRange(missions.reward, 100, 150);
            int target = missions.secondMissionTargetNum;
            switch ((DailyMissionManager.SECOND_MISSION)missions.secondMissionType)
            {
                case DailyMissionManager.SECOND_MISSION.SEED:
                    // Seed targets start at 1 up to 50 cleared, at 8 up to 120, and at 14 beyond
                    // that, all below the character count.
                    Assert.InRange(target, cleared <= 50 ? 1 : cleared <= 120 ? 8 : 14, ReferenceBook.characterItems.Count - 1);
                    break;
                case DailyMissionManager.SECOND_MISSION.BRUSH:
                    Assert.InRange(target, 2, 4);
                    break;
                default:
                    // The remaining kind never comes up at 50 or fewer cleared; its target starts
                    // at 1 up to 120 cleared and at 2 beyond, below the background item count.
                    Assert.True(cleared > 50);
                    Assert.InRange(target, cleared <= 120 ? 1 : 2, ReferenceBook.bgItems.Count - 1);
                    break;
            }
            if (cleared <= 50) Assert.InRange(target, 1, 8);
            System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, ReferenceBook.DAILY_MISSION_DATA + ".json"));
            TestHost.Run("scene FirstScene", "wait 0.05");
        }
    }

    [Theory]
    [InlineData(0, false, true)]
    [InlineData(0, true, false)]
    [InlineData(1, true, true)]
    [InlineData(-1, false, false)]
    public void MissionBoxShowsTodaysUnclaimedMissionsAndYesterdaysAreReplaced(int daysAgo, bool received, bool box)
    {
        Menu.Open(1);
        DailyMissionData missions = Menu.Missions;
        // A daysAgo of -1 dates the missions tomorrow, 0 today and 1 yesterday.
        missions.missionDate = DateTime.Now.AddDays(-daysAgo);
        missions.isRewardReceived = received;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);

        TestHost.Run("scene FirstScene", "wait 0.5");

        Assert.Equal(box, Menu.Shown("DailyMissionBox"));
        Assert.False(Menu.Shown("BackLight"));
        // Yesterday's set is replaced by one dated today with the reward unclaimed; today's or
        // tomorrow's set keeps its date and flag. The box shows for an unclaimed set of today,
        // including that replacement, and never with the back light on.
        Assert.Equal(daysAgo > 0 ? DateTime.Now.Date : missions.missionDate.Date, Menu.Missions.missionDate.Date);
        Assert.Equal(daysAgo <= 0 && received, Menu.Missions.isRewardReceived);
    }

    [Theory]
    [InlineData(true, 2)]
    [InlineData(false, 0)]
    public void DoubleMissionRewardNeedsAWatchedAd(bool video, int times)
    {
        try
        {
            Menu.Open(1);
            // Seven mission days are stored before the popup opens, and the video flag is set only
            // afterwards, so it affects just the doubling press.
            PlayerPrefs.SetInt(ReferenceBook.DAILY_MISSION_DAYS, 7);
            DailyMissionData missions = Menu.Missions;
            missions.isWateringCompleted = missions.isSecondMissionComplete = missions.isThirdMissionComplete = true;
            DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
            TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1");
            AdManagerV3.VideoAvailable = video;

            TestHost.Run("press DailyMissionPopup PushDoubleGetBtn", "wait 3");

            // With a video the reward is paid twice and marked received. Without one nothing is
            // paid, the reward stays unclaimed and GetBtn's collider stays enabled.
            Assert.Equal(missions.reward * times, Menu.Coins);
            Assert.Equal(video, Menu.Missions.isRewardReceived);
            Assert.Equal(!video, GameObject.Find("GetBtn")?.GetComponent<Collider>().enabled ?? false);
        }
        finally { AdManagerV3.VideoAvailable = true; }
    }

    [Fact]
    public void SeedWheelSpeedsUpThenSlowsToAStopAfterAboutNineSeconds()
    {
        Menu.Open(1);
        DailyMissionData missions = Menu.Missions;
        missions.isWateringCompleted = missions.isSecondMissionComplete = missions.isThirdMissionComplete = true;
        DataSaver.saveData(missions, ReferenceBook.DAILY_MISSION_DATA);
        TestHost.Run("press DailyMissionManager PushDailyMissionBox", "wait 1", "press DailyMissionPopup PushStartBtn");

        // 8.5 s after the start the wheel has not yet stopped; by 10.5 s it has stopped and offers
        // the seed and a second spin.
        TestHost.Run("wait 8.5");
        Assert.False(Menu.Shown("SeedGetBtn"));
        TestHost.Run("wait 2");
        Assert.True(Menu.Shown("SeedGetBtn") && Menu.Shown("OneMoreTimeBtn"));
    }

    [Fact]
    public void PaidPurchasesAddCoinsAndRemoveAds()
    {
        try
        {
            Menu.Open(1);
            UncleBill.Store = new PayingStore();
            TestHost.Run("press LevelSelectionUIManager PushBrushBtn", "press ItemSettingUI SelectStoreTab", "wait 0.1");

            TestHost.Run("press StorePopup BuyCoins StoreItem_COIN_190");
            Assert.Contains("label=\"190\"", Menu.Show("StorePopup"));
            TestHost.Run("press CoinPack(Clone) Press");
            // 190 + 35: the StoreItem_COIN_190 purchase and then the CoinPack(Clone) press each
            // pay out through the paying store.
            Assert.Equal(190 + 35, Menu.Coins);

            TestHost.Run("press StorePopup BuyAdsFree");
            Assert.True(ReferenceBook.isAdFree);
            Assert.False(Menu.Shown("StoreItem_REMOVE_AD"));
        }
        finally
        {
            // Puts back the default store and a newly run AdManagerV3 in PriveLio.Context for the
            // tests that follow.
            UncleBill.Store = null;
            PriveLio.Context.AdManager = new AdManagerV3();
            PriveLio.Context.AdManager.Run();
        }
    }

    [Fact]
    public void FreeCoinsGiveNothingWithoutAVideo()
    {
        try
        {
            Menu.Open(1);
            AdManagerV3.VideoAvailable = false;
            TestHost.Run("press FreeCoinBtn PushFreeCoinBtnOnMainScene", "press LevelSelectionUIManager PushBrushBtn", "wait 1",
                "press FreeCoinOnItemPopup PushFreeCoinBtn", "wait 3");

            // Without a video, neither free-coin button pays anything, and the item popup's offer
            // closes.
            Assert.Equal(0, Menu.Coins);
            Assert.False(Menu.Shown("FreeCoinOnItemPopup"));
        }
        finally { AdManagerV3.VideoAvailable = true; }
    }
}
