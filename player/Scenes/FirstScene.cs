// FirstScene: the level menu. LevelSelectionUIManager with every field wired, and the popups it
// and their buttons reach: settings, item settings with its store tab and coin-pack list, daily
// reward, growing pot and collection, skip level, not enough coins, quit, daily missions, the main
// screen's free-coin button, the intro area and the fader. Popups start inactive; the game opens them.
using System;
using UnityEngine;
using B = Build;

public static class FirstScene
{
	/// <summary>GrowingPopupHandler.growingTrees: eight pot stages, prefab assets made once.</summary>
	static GameObject[] potStages;

	/// <summary>StoreUIController's coin-pack prefab, made once.</summary>
	static GameObject coinPack;

	public static void Build()
	{
		// This is the scene's only Build.Camera, so it is the one tagged MainCamera.
		B.Camera("UICamera");

		// The manager; its Animator plays the intro clip, whose end event calls Fadeout.
		GameObject managerObject = B.Obj("LevelSelectionUIManager");
		Animator intro = managerObject.AddComponent<Animator>();
		intro.AddState("Intro", 4.2f, false, (4.2f, "Fadeout"));
		// The default state makes the intro clip play without any call from the game.
		intro.defaultState = "Intro";
		LevelSelectionUIManager ui = managerObject.AddComponent<LevelSelectionUIManager>();

		// This single inactive panel is shared: the manager, SettingPanelHandler,
		// ItemSettingPenelManager and StorePopupHandler all receive the same object.
		GameObject loadingPanel = B.Obj("LoadingPanel", null, null, false);
		ui.loadingPanel = loadingPanel;

		// Main screen.
		Transform main = B.Obj("MainScreen").transform;
		ui.levelText = B.Label("LevelText", main);
		ui.screenShot = Add<UI2DSprite>("ScreenShot", main);
		// Both arrows are buttons whose UISprite is what the manager receives.
		ui.toBefore = Btn("ToBefore", main).AddComponent<UISprite>();
		ui.toNext = Btn("ToNext", main).AddComponent<UISprite>();
		ui.stars = new GameObject[3];
		// The stars are named Star1 to Star3 and all use the "star" sprite.
		for (int i = 0; i < 3; i++) ui.stars[i] = B.Sprite("Star" + (i + 1), main, "star").gameObject;
		ui.notThreeStarLevelBefore = Btn("NotThreeStarLevelBefore", main);
		ui.notThreeStarLevelNext = Btn("NotThreeStarLevelNext", main);
		ui.skipLevelBtn = Btn("SkipLevelBtn", main);
		ui.growingBtn = Btn("GrowingBtn", main);
		// The click shield and the watering icon start hidden.
		ui.clickShieldOnGrowingBtn = B.Obj("ClickShieldOnGrowingBtn", main, null, false);
		ui.wateringNotofyingIcon = B.Obj("WateringNotifyingIcon", main, null, false);
		// The coin cheat button exists but starts inactive.
		ui.coinCheatBtn = Btn("CoinCheatBtn", main, false);

		// The coin icon behind the popups: the flying coins' target, hidden while the mission popup is up.
		GameObject coinIcon = B.Sprite("CoinIcon", main, "coin").gameObject;
		UILabel mainCoinText = B.Label("CoinText", coinIcon.transform);
		// The particle effect is added but stays quiet until it is played.
		Add<ParticleSystem>("CoinParticle", coinIcon.transform).playOnAwake = false;
		// The main screen's free-coin button updates mainCoinText and flies its coins to this
		// icon.
		FreeCoin("FreeCoinBtn", main, mainCoinText, coinIcon);

		// Settings: SettingUI starts active so Start finds the Animator under it, then hides it.
		GameObject settings = B.Obj("SettingUI");
		settings.AddComponent<SettingPanelHandler>().loadingPanel = loadingPanel;
		ui.SettingUI = settings;
		Transform settingMove = B.Obj("MovePart", settings.transform).transform;
		// The MovePart Animator gets no states here.
		settingMove.gameObject.AddComponent<Animator>();
		// Each sound and music toggle reaches the manager as the UIButton that Build.Button adds.
		ui.btnSoundOn = Btn("BtnSoundOn", settingMove).GetComponent<UIButton>();
		ui.btnSoundOff = Btn("BtnSoundOff", settingMove).GetComponent<UIButton>();
		ui.btnMusicOn = Btn("BtnMusicOn", settingMove).GetComponent<UIButton>();
		ui.btnMusicOff = Btn("BtnMusicOff", settingMove).GetComponent<UIButton>();

		ui.ItemSettingUI = ItemSettings(loadingPanel);
		ui.dailyRewardPanel = DailyReward();
		ui.growingPopup = Growing();

		// Skip level.
		SkipLevelPanelHandler skip = Add<SkipLevelPanelHandler>("SkipLevelPanel", null, false);
		skip.uiManager = ui;
		// MovePart starts 5000 units up and stays out of view until the handler moves it.
		skip.movePart = B.Obj("MovePart", skip.transform);
		skip.movePart.transform.localPosition = new Vector3(0, 5000, 0);
		skip.coin = B.Label("Coin", skip.movePart.transform);
		ui.skipLevelPanel = skip.gameObject;

		// Not enough coins: its object stays active so Awake registers Instance; TurnOn shows the parts.
		NotEnoughCoinPopupHandler notEnough = Add<NotEnoughCoinPopupHandler>("NotEnoughCoinPopup", null);
		// The backdrop button and the panel both start inactive, with the panel parked 4500 units
		// down.
		notEnough.bg = Btn("Bg", notEnough.transform, false).GetComponent<UIButton>();
		notEnough.panel = B.Obj("Panel", notEnough.transform, null, false);
		notEnough.panel.transform.localPosition = new Vector3(0, -4500, 0);

		// Quit: nothing in the game calls Init, so the popup waits active with its panel off screen.
		QuitPopupHandler quit = Add<QuitPopupHandler>("QuitPopup", null);
		quit.panel = B.Obj("Panel", quit.transform);
		quit.panel.transform.localPosition = new Vector3(0, 5000, 0);
		// Yes and No are plain buttons that no field refers to.
		Btn("YesBtn", quit.panel.transform);
		Btn("NoBtn", quit.panel.transform);
		// The blocker is a separate inactive root, not a child of the popup.
		quit.blocker = B.Obj("QuitBlocker", null, null, false);

		DailyMissions(main, coinIcon);

		// These three popups start as inactive roots with nothing under them.
		ui.enjoyingPopup = B.Obj("EnjoyingPopup", null, null, false);
		ui.growUpYourPotPopup = B.Obj("GrowUpYourPotPopup", null, null, false);
		ui.introPanel = B.Obj("IntroPanel", null, null, false);

		// Intro area: a clear cover CoFadeout darkens, its camera, and the shield against taps.
		ui.fadeScreen = B.Obj("FadeScreen");
		// The "Blank" cover starts fully transparent black.
		B.Renderer(ui.fadeScreen, "Blank").color = new Color(0, 0, 0, 0);
		ui.introCamera = B.Obj("IntroCamera").AddComponent<Camera>();
		ui.clickShield = B.Obj("ClickShield");

		GameObject fader = B.Obj("Fader");
		// Unlike the fade screen, the fader starts opaque black.
		B.Renderer(fader, "Blank").color = Color.black;
		ui.fader = fader.AddComponent<FadeController>();

		// The intro panel's clip: the seed drops in, its sound events call PlaySoundWithAnimation.
		ui.introPanel.AddComponent<PlaySoundWithAnimation>();
		Animator seedDrop = ui.introPanel.AddComponent<Animator>();
		// The 3 s clip fires two sound events, at 1 s and at 1.6 s.
		seedDrop.AddState("SeedDrop", 3f, false, (1f, "PlayDroppingSeedAtIntro"), (1.6f, "PlayDroppingSeedAtIntro2"));
		seedDrop.defaultState = "SeedDrop";
	}

	/// <summary>
	/// This makes an object and adds one component to it. The active flag is set on the object
	/// before the component is added, and the default is active.
	/// </summary>
	static T Add<T>(string name, Transform parent, bool active = true) where T : Component =>
		B.Obj(name, parent, null, active).AddComponent<T>();

	static GameObject Btn(string name, Transform parent, bool active = true)
	{
		// Buttons made here get no label. The active flag is applied after Build.Button has
		// already activated the object.
		GameObject go = B.Button(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>A FreeCoinController with its button part, coin effects and the coin target.</summary>
	static FreeCoinController FreeCoin(string name, Transform parent, UILabel coinText, GameObject target)
	{
		// The root and its button part start active, and every effect part starts hidden. The
		// caller picks which coin label is updated and which object the coins fly to. The main
		// screen, the item popup and the mission popup each build one.
		FreeCoinController coin = Add<FreeCoinController>(name, parent);
		Transform t = coin.transform;
		coin.btnPart = Btn("BtnPart", t);
		// The collider is the BoxCollider that Build.Button added to the button part.
		coin.btnCollider = coin.btnPart.GetComponent<BoxCollider>();
		coin.clickShield = B.Obj("ClickShield", t, null, false);
		coin.defaultCoinImg = B.Sprite("DefaultCoinImg", t, "coin").gameObject;
		coin.defaultCoinImg.SetActive(false);
		coin.flyingCoin = B.Sprite("FlyingCoin", t, "coin").gameObject;
		coin.flyingCoin.SetActive(false);
		coin.twinkleEff = B.Obj("TwinkleEff", t, null, false);
		coin.addCoinText = B.Label("AddCoinText", t).gameObject;
		// The fade tween is present but disabled until something enables it.
		coin.addCoinText.AddComponent<TweenAlpha>().enabled = false;
		coin.addCoinText.SetActive(false);
		coin.pangEffect = B.Obj("PangEffect", t, null, false);
		coin.flyingCoinTargetObject = target;
		coin.coinText = coinText;
		return coin;
	}

	/// <summary>Item settings: tabs 0 lines, 1 characters, 2 backgrounds, 3 store.</summary>
	static GameObject ItemSettings(GameObject loadingPanel)
	{
		// The whole item popup starts as an inactive root.
		ItemSettingPenelManager items = Add<ItemSettingPenelManager>("ItemSettingUI", null, false);
		items.loadingPanel = loadingPanel;
		items.movePanel = B.Obj("MovePanel", items.transform);
		Transform move = items.movePanel.transform;
		items.coinText = B.Label("CoinText", move);

		// Tab and selector indices follow this array, so i = 3 gives TabStore and StoreSelector.
		// Only the first three selectors hold an ItemImage.
		string[] tabNames = { "Line", "Character", "Bg", "Store" };
		items.tabs = new UI2DSprite[4];
		items.selectors = new GameObject[4];
		items.itemImages = new UISprite[3];
		for (int i = 0; i < 4; i++)
		{
			items.tabs[i] = Btn("Tab" + tabNames[i], move).AddComponent<UI2DSprite>();
			items.selectors[i] = B.Obj(tabNames[i] + "Selector", move, null, false);
			if (i < 3) items.itemImages[i] = B.Sprite("ItemImage", items.selectors[i].transform);
		}

		items.selectBasicPart = B.Obj("SelectBasicPart", move);
		Transform basic = items.selectBasicPart.transform;
		items.itemNameLabel = B.Label("ItemName", basic);
		items.bonusSeedBadge = B.Obj("BonusSeedBadge", basic, null, false);
		items.usingBtn = Btn("UsingBtn", basic);
		// Using starts shown, while use and buy start hidden. The price label sits on the buy
		// button.
		items.useBtn = Btn("UseBtn", basic, false);
		items.buyBtn = Btn("BuyBtn", basic, false);
		items.itemPriceText = B.Label("ItemPrice", items.buyBtn.transform);

		items.audioPlayer = items.gameObject.AddComponent<AudioSource>();
		// There is one 30 s clip per BG_NAME entry, each named "bgm_" plus the name obtained by
		// casting the index to BG_NAME.
		items.BGMplayList = new AudioClip[Enum.GetValues(typeof(BG_NAME)).Length];
		for (int i = 0; i < items.BGMplayList.Length; i++) items.BGMplayList[i] = B.Clip("bgm_" + (BG_NAME)i, 30f);

		// The item popup's own free-coin button, flying to its coin label.
		GameObject coinIcon = items.coinText.gameObject;
		Add<ParticleSystem>("CoinParticle", coinIcon.transform).playOnAwake = false;
		FreeCoin("FreeCoinOnItemPopup", move, items.coinText, coinIcon);

		// Store tab: woken the first time the tab shows.
		StorePopupHandler store = Add<StorePopupHandler>("StorePopup", items.selectors[3].transform);
		store.coinText = B.Label("CoinText", store.transform);
		store.loadingPanel = loadingPanel;
		store.restoreBtn = Btn("RestoreBtn", store.transform);
		// Each tile's ITEM_TYPE is its index, and its quantity is taken from this array. Index 0
		// (quantity 0) becomes adFreeObj, 1 becomes coin35Obj and 2 becomes coin190Obj. Tiles 3 to
		// 5 are built but not held in any field.
		int[] coins = { 0, 35, 190, 385, 810, 2065 };
		for (int i = 0; i < coins.Length; i++)
		{
			StoreItem tile = Btn("StoreItem_" + (StoreItem.ITEM_TYPE)i, store.transform).AddComponent<StoreItem>();
			tile.myType = (StoreItem.ITEM_TYPE)i;
			tile.coinQuantity = coins[i];
			if (i == 0) store.adFreeObj = tile.gameObject;
			if (i == 1) store.coin35Obj = tile.gameObject;
			if (i == 2) store.coin190Obj = tile.gameObject;
		}

		// The coin-pack list: StoreUIController fills its Panel with InAppPurchaser's packs.
		WellaZo.StoreUIController packList = Add<WellaZo.StoreUIController>("StoreUI", items.selectors[3].transform);
		// The pack list's child must be named "Panel".
		B.Obj("Panel", packList.transform);
		packList.packPrefab = CoinPack();
		return items.gameObject;
	}

	/// <summary>StoreUIController.packPrefab: "Value" and "PriceString" texts and a Button, a prefab asset made once.</summary>
	static GameObject CoinPack()
	{
		// The cached object is returned on every later build of FirstScene instead of making a new
		// one.
		if (coinPack != null) return coinPack;
		coinPack = B.Obj("CoinPack");
		// The children are named "Value" and "PriceString", and the Button sits on the root.
		Add<UnityEngine.UI.Text>("Value", coinPack.transform);
		Add<UnityEngine.UI.Text>("PriceString", coinPack.transform);
		coinPack.AddComponent<UnityEngine.UI.Button>();
		EngineLoop.MakeAsset(coinPack);
		return coinPack;
	}

	static DailyRewardPopupHandler DailyReward()
	{
		// The reward popup starts inactive, and its GetBtn is not stored anywhere.
		DailyRewardPopupHandler reward = Add<DailyRewardPopupHandler>("DailyRewardPopup", null, false);
		reward.dayText = B.Label("DayText", reward.transform);
		reward.coinText = B.Label("CoinText", reward.transform);
		Btn("GetBtn", reward.transform);
		return reward;
	}

	/// <summary>The growing popup: its growing tab (pot stages) and collection tab (eight cells).</summary>
	static GrowingPopupParentHandler Growing()
	{
		// The popup root starts inactive behind a DarkShield button. Its MovePart waits 6000 units
		// up.
		GrowingPopupParentHandler parent = Add<GrowingPopupParentHandler>("GrowingPopup", null, false);
		parent.darkShield = Btn("DarkShield", parent.transform).GetComponent<UIButton>();
		parent.movePart = B.Obj("MovePart", parent.transform);
		Transform move = parent.movePart.transform;
		move.localPosition = new Vector3(0, 6000, 0);
		parent.coinText = B.Label("CoinText", move);
		parent.tab1 = Btn("GrowingTabBtn", move).GetComponent<UIButton>();
		parent.tab2 = Btn("CollectionTabBtn", move).GetComponent<UIButton>();

		// The growing tab starts active and the collection tab starts inactive.
		GrowingPopupHandler grow = Add<GrowingPopupHandler>("GrowingTab", move);
		parent.growingPopup = grow;
		Transform g = grow.transform;
		grow.beforeGrowingPanel = B.Obj("BeforeGrowingPanel", g);
		// The two make-pot buttons are not held in any field.
		Btn("MakePotAdBtn", grow.beforeGrowingPanel.transform);
		Btn("MakePotCoinBtn", grow.beforeGrowingPanel.transform);
		grow.afterGrowingPanel = B.Obj("AfterGrowingPanel", g, null, false);
		Transform after = grow.afterGrowingPanel.transform;
		// All four after-panel buttons start hidden. Each keeps its own labels or a hidden Finger
		// child.
		grow.adVideoButton = Btn("AdVideoButton", after, false);
		grow.remainTimeTextOnAdBtn = B.Label("RemainTime", grow.adVideoButton.transform);
		grow.coinUseButton = Btn("CoinUseButton", after, false);
		grow.remainTimeTextOnCoinBtn = B.Label("RemainTime", grow.coinUseButton.transform);
		grow.coinUseLabel = B.Label("CoinUseLabel", grow.coinUseButton.transform);
		grow.wateringButton = Btn("WateringButton", after, false);
		grow.fingerOnWateringBtn = B.Obj("Finger", grow.wateringButton.transform, null, false);
		grow.getButton = Btn("GetButton", after, false);
		grow.fingerOnGetBtn = B.Obj("Finger", grow.getButton.transform, null, false);

		grow.wateringEffect = B.Obj("WateringEffect", g, null, false);
		Btn("WateringEffectBtn", grow.wateringEffect.transform);
		grow.potFallingEffect = B.Obj("PotFallingEffect", g, null, false);

		// The confirmation panel is inactive, and its MovePart sits 5000 units up like the other
		// popups.
		grow.areYouSurePanel = B.Obj("AreYouSurePanel", g, null, false);
		grow.areyouSureClickShield = Btn("ClickShield", grow.areYouSurePanel.transform).GetComponent<UIButton>();
		grow.areYouSureMovePart = B.Obj("MovePart", grow.areYouSurePanel.transform);
		grow.areYouSureMovePart.transform.localPosition = new Vector3(0, 5000, 0);
		grow.areYouSureTimePrice = B.Label("TimePrice", grow.areYouSureMovePart.transform);

		grow.resultEffect = B.Obj("ResultEffect", g, null, false);
		// The "play" state runs for 3.7 s and fires no events.
		grow.resultEffect.AddComponent<Animator>().AddState("play", 3.7f, false);
		grow.resultPang = Add<ParticleSystem>("ResultPang", grow.resultEffect.transform);
		grow.resultPang.playOnAwake = false;
		grow.resultSeed = Add<UI2DSprite>("ResultSeed", grow.resultEffect.transform);
		grow.resultRibbon = B.Label("ResultRibbon", grow.resultEffect.transform);
		// The popup gets the shared pot-stage array, which is made on the first call only.
		grow.growingTrees = PotStages();

		CollectionPopupHandler collection = Add<CollectionPopupHandler>("CollectionTab", move, false);
		parent.collectionPopup = collection;
		// Cells are named Cell0 to Cell7. Every cell has the same parts, and all its buttons start
		// active.
		for (int i = 0; i < 8; i++)
		{
			SeedCollectionItem cell = Add<SeedCollectionItem>("Cell" + i, collection.transform);
			Transform c = cell.transform;
			cell.seedNameText = B.Label("SeedName", c);
			cell.seedFace = B.Sprite("SeedFace", c);
			cell.useBtn = Btn("UseBtn", c);
			cell.usingBtn = Btn("UsingBtn", c);
			cell.buyBtn = Btn("BuyBtn", c);
			cell.seedPrice = B.Label("SeedPrice", cell.buyBtn.transform);
			cell.blankBtn = Btn("BlankBtn", c);
		}
		// The page buttons are not wired to any field.
		Btn("NextBtn", collection.transform);
		Btn("BeforeBtn", collection.transform);
		return parent;
	}

	/// <summary>Gold stages 0-7, ordinary 3-7, 7 the full-grown tree; each with its Effect and GrownUpRibbon.</summary>
	static GameObject[] PotStages()
	{
		// Stage i uses the sprite "pot_" + i, so PotStage3 draws pot_3. Its Effect and
		// GrownUpRibbon children are tagged with their own names and start inactive.
		if (potStages != null) return potStages;
		potStages = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject stage = B.Sprite("PotStage" + i, null, "pot_" + i).gameObject;
			B.Obj("Effect", stage.transform, "Effect", false);
			B.Obj("GrownUpRibbon", stage.transform, "GrownUpRibbon", false);
			EngineLoop.MakeAsset(stage);
			potStages[i] = stage;
		}
		return potStages;
	}

	/// <summary>Daily missions: the box on the main screen, its manager and the popup.</summary>
	static void DailyMissions(Transform main, GameObject coinIcon)
	{
		// The manager lives on the main screen, and its mission box starts hidden.
		DailyMissionManager manager = Add<DailyMissionManager>("DailyMissionManager", main);
		manager.dailyMissionBox = B.Obj("DailyMissionBox", manager.transform, null, false);
		manager.remainTimeText = B.Label("RemainTime", manager.dailyMissionBox.transform);
		manager.backLight = B.Obj("BackLight", manager.dailyMissionBox.transform, null, false);

		DailyMissionPopupHandler popup = Add<DailyMissionPopupHandler>("DailyMissionPopup", null, false);
		// The manager and the popup refer to each other.
		manager.dailyMissionPopup = popup.gameObject;
		popup.myManager = manager;
		// coinInBack is the main screen's coin icon, not the popup's own coin icon.
		popup.coinInBack = coinIcon;
		popup.movePanel = B.Obj("MovePanel", popup.transform);
		Transform move = popup.movePanel.transform;
		popup.backBtn = Btn("BackBtn", move);
		popup.remainTime = B.Label("RemainTime", move);

		popup.missionPart = B.Obj("MissionPart", move);
		Transform mission = popup.missionPart.transform;
		popup.checkSigns = new GameObject[3];
		// CheckSign1 to CheckSign3 start hidden.
		for (int i = 0; i < 3; i++) popup.checkSigns[i] = B.Obj("CheckSign" + (i + 1), mission, null, false);
		popup.secondMission = B.Obj("SecondMission", mission);
		popup.secondMissionText = B.Label("SecondMissionText", popup.secondMission.transform);
		popup.seedSprite = B.Sprite("SeedSprite", popup.secondMission.transform);
		popup.notSeedSprite = B.Sprite("NotSeedSprite", popup.secondMission.transform);
		popup.levelMission = B.Obj("LevelMission", mission);
		popup.levelMissionText = B.Label("LevelMissionText", popup.levelMission.transform);

		// The popup has its own coin icon. Its FlyingCoinController updates popup.coinText and
		// flies its coins to this icon.
		GameObject popupCoin = B.Sprite("CoinIcon", move, "coin").gameObject;
		popup.coinText = B.Label("CoinText", popupCoin.transform);
		Add<ParticleSystem>("CoinParticle", popupCoin.transform).playOnAwake = false;
		// The get and double-get buttons sit under an inactive parent.
		popup.coinPartBtns = B.Obj("CoinPartBtns", move, null, false);
		popup.getBtn = Btn("GetBtn", popup.coinPartBtns.transform);
		popup.getCoinText = B.Label("GetCoinText", popup.getBtn.transform);
		popup.doubleGetBtn = Btn("DoubleGetBtn", popup.coinPartBtns.transform);
		popup.doubleGetCoinText = B.Label("DoubleGetCoinText", popup.doubleGetBtn.transform);
		popup.flyingCoinCotroller = FreeCoin("FlyingCoinController", move, popup.coinText, popupCoin);

		// The seed wheel, shown instead once all three missions are done.
		popup.randomSeedPart = B.Obj("RandomSeedPart", move, null, false);
		Transform wheel = popup.randomSeedPart.transform;
		popup.seedShuffler = B.Obj("SeedShuffler", wheel);
		popup.seedParentPart = B.Obj("SeedParentPart", popup.seedShuffler.transform);
		// The wheel's first seed uses the seed_blank sprite.
		popup.startSeed = B.Sprite("StartSeed", popup.seedParentPart.transform, "seed_blank").gameObject;
		popup.seedNameText = B.Label("SeedNameText", wheel);
		popup.seedBackLight = B.Obj("SeedBackLight", wheel, null, false);
		popup.avocadoDeco = B.Obj("AvocadoDeco", wheel, null, false);
		popup.seedPanelSideDeco = B.Obj("SeedPanelSideDeco", move, null, false);
		popup.seedPartBtns = B.Obj("SeedPartBtns", move, null, false);
		popup.wheelStartBtn = Btn("WheelStartBtn", popup.seedPartBtns.transform);
		// Only the wheel start button begins active.
		popup.seedGetBtn = Btn("SeedGetBtn", popup.seedPartBtns.transform, false);
		popup.oneMoreTimeBtn = Btn("OneMoreTimeBtn", popup.seedPartBtns.transform, false);
	}
}
