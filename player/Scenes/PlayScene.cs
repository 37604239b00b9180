// PlayScene: the level being played, its pen and line checker, the sky, and the in-game UI with
// the end screen and its popups.
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static class PlayScene
{
	/// <summary>
	/// Builds the whole play scene in one call; GameManager.Start runs only after this returns, so
	/// every reference it reads, such as gm.penController set below, is in place by then.
	/// </summary>
	public static void Build()
	{
		Make.Camera();
		GameManager gm = Make.Obj("GameManager").AddComponent<GameManager>();
		// GameplayMode makes GameManager load the level numbered GameManager.levelLoaded and
		// handle strokes; LevelEditorScene builds the same pair with LevelEditorMode, where both
		// are skipped.
		gm.mode = Mode.GameplayMode;
		gm.hintPrefab = Prefabs.Hint;
		// GameManager moves this checker to each accepted stroke point and adds a new point only
		// while its isDrawable is true.
		gm.wrongLine = LineChecker();
		Make.Obj("LevelManager").AddComponent<LevelManager>();
		Make.Obj("LevelSceneGravityChecker").AddComponent<LevelSceneGravityChecker>();
		Sky();

		Transform root = Make.Obj("UI Root").transform;
		Camera uiCamera = Make.Obj("UICamera", root).AddComponent<Camera>();
		// Depth 1 makes the UI camera render after any camera of lower depth, so the UI is drawn
		// over the level.
		uiCamera.orthographicSize = 1f;
		uiCamera.depth = 1f;
		// The pen is a UI sprite that PenController positions with the UI camera; GameManager
		// hides it in its Start and shows it again at each stroke start.
		gm.penController = Make.Sprite("Pen", root, "basic_brush").gameObject.AddComponent<PenController>();
		gm.penController.uiCamera = uiCamera;

		GameplayUIManager ui = Make.Obj("GameplayUI", root).AddComponent<GameplayUIManager>();
		Transform t = ui.transform;
		ui.gameManager = gm;
		ui.levelText = Make.Label("LevelText", t);
		ui.btnRestart = Make.Button("RestartButton", t);
		ui.btnHint = Make.Button("HintButton", t);
		ui.btnHint.AddComponent<Animator>().AddState("HintShake", 0.5f, false);
		// Both price icons sit under the hint button, so they move with it; neither is hidden
		// here.
		ui.hintAdIcon = Make.Sprite("HintAdIcon", ui.btnHint.transform, "icon_ad").gameObject;
		ui.hintCoinIcon = Make.Sprite("HintCoinIcon", ui.btnHint.transform, "icon_coin").gameObject;
		ui.loadingPanel = Make.Sprite("LoadingPanel", t, "loading").gameObject;
		// The tilt button lives under the gameplay UI but is not stored on the manager.
		Tilting(t);
		// The end screen and the coin-for-hint popup come back inactive and are kept by the
		// manager to show later.
		ui.gameEndUI = GameEnd(t, ui);
		ui.UseCoinForHintPopup = UseCoinForHint(t);
		ui.GrowingPotNaviPopup = Make.Obj("GrowingPotNaviPopup", t, active: false);
		ui.GrowingPotNaviPopup.AddComponent<GrowingPotNaviPopupHandler>();
		Make.Button("OKButton", ui.GrowingPotNaviPopup.transform, "OK");
		// Built and left under the UI without a reference on the manager.
		NotEnoughCoin(t);
	}

	/// <summary>The strip that stops a stroke running through solid things, aimed by WrongLine.</summary>
	static WrongLine LineChecker()
	{
		WrongLine wrongLine = Make.Obj("WrongLine").AddComponent<WrongLine>();
		wrongLine.detectingArea = Make.Obj("DetectingArea", wrongLine.transform);
		wrongLine.detectingArea.transform.localScale = new Vector3(0.1f, 0.08f, 1f);
		// With a BoxCollider2D's default 1 by 1 size, the 0.5 offset puts the box's lower edge at
		// the object, so after the 0.08 y scale the trigger reaches 0.08 units ahead of the
		// checker and is 0.1 wide.
		BoxCollider2D strip = wrongLine.detectingArea.AddComponent<BoxCollider2D>();
		// A trigger reports overlaps without pushing bodies, so the strip can touch level objects
		// without moving them.
		strip.isTrigger = true;
		strip.offset = new Vector2(0f, 0.5f); // from the object's position up its local y axis
		wrongLine.detectingAreaCollider = strip;
		wrongLine.basicArea = Make.Obj("BasicArea", wrongLine.transform);
		wrongLine.basicArea.transform.localScale = new Vector3(0.1f, 0.15f, 0.1f);
		return wrongLine;
	}

	/// <summary>The background with its clouds and effects; the level editor has one too.</summary>
	public static void Sky()
	{
		GameObject sky = Make.Obj("SkyDecoration");
		// z 10 places the sky further along z than the strokes, which GameManager flattens to z 0.
		sky.transform.position = new Vector3(0f, 0f, 10f);
		Make.Renderer(sky, "sky");
		SkyDecorationManager deco = sky.AddComponent<SkyDecorationManager>();
		deco.bg = BG_NAME.SKY;
		deco.defaultClouds = Prefabs.DefaultClouds;
		deco.purpleClouds = Prefabs.PurpleClouds;
		deco.grayClouds = Prefabs.GrayClouds;
		// Every effect is created inactive as a child of the sky, so each must be switched on
		// before it shows.
		GameObject Effect(string name) => Make.Obj(name, sky.transform, active: false);
		deco.defalutSkyLightEffect = Effect("SkyLightEffect");
		deco.leaf_effect = Effect("LeafEffect");
		deco.star_effect = Effect("StarEffect");
		deco.meteor_effect = Effect("MeteorEffect");
		deco.wind_effect = Effect("WindEffect");
		deco.galaxy_sub_img = Effect("GalaxyImage");
		deco.evening_effect = Effect("EveningEffect");
		deco.sudden_shower_effect = Effect("SuddenShowerEffect");
	}

	/// <summary>
	/// Builds the tilt button with its price icon and hidden gauge, plus a hidden TiltSign placed
	/// beside the button under the same parent; the English and Portuguese notes inside the sign
	/// are made and then both switched off.
	/// </summary>
	static void Tilting(Transform parent)
	{
		GameObject button = Make.Button("TiltButton", parent);
		TiltingController tilt = button.AddComponent<TiltingController>();
		tilt.gauge = Make.Obj("Gauge", button.transform, active: false).AddComponent<Image>();
		tilt.icon = Make.Obj("Icon", button.transform).AddComponent<Image>();
		tilt.priceIcon = Make.Sprite("PriceIcon", button.transform, "price_10").gameObject;
		tilt.tiltSign = Make.Obj("TiltSign", parent, active: false);
		TiltNotification note = Make.Obj("TiltNotification", tilt.tiltSign.transform).AddComponent<TiltNotification>();
		note.eng_Note = Make.Label("EngNote", note.transform, "Tilt your phone!").gameObject;
		note.por_Note = Make.Label("PorNote", note.transform, "Incline o seu telefone!").gameObject;
		note.eng_Note.SetActive(false);
		note.por_Note.SetActive(false);
	}

	/// <summary>
	/// Returns the end screen inactive; showing it runs GameEndPopupHandler.OnEnable, which picks
	/// the win or loss contents and the extra popup.
	/// </summary>
	static GameObject GameEnd(Transform parent, GameplayUIManager ui)
	{
		GameObject end = Make.Obj("GameEndUI", parent);
		Transform t = end.transform;
		GameEndPopupHandler handler = end.AddComponent<GameEndPopupHandler>();
		handler.endingAvocado = Make.Sprite("EndingAvocado", t, "ending_avocado").gameObject;
		handler.flowerShower = Make.Obj("FlowerShower", t);
		handler.flowerShower.AddComponent<ParticleSystem>();
		// Next and Retry sit in the MainButtons group, so hiding that group leaves Home and the
		// small Retry in place.
		ui.endUIMainBtnGroup = Make.Obj("MainButtons", t);
		ui.btnNext = Make.Button("NextButton", ui.endUIMainBtnGroup.transform, "Next");
		ui.btnRetry = Make.Button("RetryButton", ui.endUIMainBtnGroup.transform, "Retry");
		ui.btnHome = Make.Button("HomeButton", t, "Home");
		ui.btnSmallRetry = Make.Button("SmallRetryButton", t, "Retry");
		Make.Button("ShareButton", t, "Share");
		Make.Button("WatchAdButton", t, "Free coins");
		handler.levelRewardPopup = LevelReward(t);
		handler.randomSeedPopup = RandomSeed(t);
		end.SetActive(false);
		return end;
	}

	/// <summary>
	/// Builds the reward popup inactive: a moving part with the coin counter, three gift columns,
	/// hidden Get and x2 buttons and a hidden coin twinkle.
	/// </summary>
	static GameObject LevelReward(Transform parent)
	{
		GameObject popup = Make.Obj("LevelRewardPopup", parent);
		LevelRewardPopupHandler reward = popup.AddComponent<LevelRewardPopupHandler>();
		reward.movePart = Make.Obj("MovePart", popup.transform);
		Transform move = reward.movePart.transform;
		reward.coinIcon = Make.Sprite("CoinIcon", move, "icon_coin").gameObject;
		reward.coinText = Make.Label("CoinText", move);
		reward.ribbonAndBoxes = Make.Obj("RibbonAndBoxes", move);
		Transform boxes = reward.ribbonAndBoxes.transform;
		reward.ribbon = Make.Sprite("Ribbon", boxes, "ribbon").gameObject;
		reward.giftBoxes = new GameObject[3];
		reward.coinImages = new GameObject[3];
		reward.backLights = new GameObject[3];
		reward.giftCoinLabel = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			string n = (i + 1).ToString();
			reward.backLights[i] = Make.Sprite("BackLight" + n, boxes, "back_light").gameObject;
			reward.coinImages[i] = Make.Sprite("CoinImage" + n, boxes, "coins").gameObject;
			reward.giftCoinLabel[i] = Make.Label("GiftCoin" + n, boxes);
			reward.giftBoxes[i] = Make.Button("GiftBox" + n, boxes);
			// All four parts of column i share x = (i - 1) * 300, so the columns sit at -300, 0
			// and 300.
			foreach (GameObject go in new[] { reward.backLights[i], reward.coinImages[i], reward.giftCoinLabel[i].gameObject, reward.giftBoxes[i] })
				go.transform.localPosition = new Vector3((i - 1) * 300f, 0f, 0f);
		}
		reward.buttons = Make.Obj("Buttons", move, active: false);
		Make.Button("GetButton", reward.buttons.transform, "Get");
		Make.Button("DoubleRewardButton", reward.buttons.transform, "x2");
		reward.starPang = Prefabs.StarPang;
		reward.flyingCoin = Prefabs.FlyingCoin;
		reward.coinTwinkle = Make.Obj("CoinTwinkle", popup.transform, active: false);
		Make.Obj("Twinkle", reward.coinTwinkle.transform).AddComponent<ParticleSystem>();
		popup.SetActive(false);
		return popup;
	}

	/// <summary>
	/// Builds the slot machine popup inactive, with the handle's down pose, the back light, three
	/// twinkles and three arms all hidden.
	/// </summary>
	static GameObject RandomSeed(Transform parent)
	{
		GameObject popup = Make.Obj("RandomSeedPopup", parent);
		Transform t = popup.transform;
		RandomSeedPopupHandler wheel = popup.AddComponent<RandomSeedPopupHandler>();
		wheel.seedPart = Make.Obj("SeedPart", t);
		wheel.seedParentPart = Make.Obj("Seeds", wheel.seedPart.transform);
		wheel.startSeed = Make.Sprite("StartSeed", wheel.seedParentPart.transform, "seed_idle").gameObject;
		wheel.resultText = Make.Label("ResultText", wheel.seedPart.transform);
		wheel.resultText.transform.localPosition = new Vector3(0f, 228f, 0f);
		wheel.startBtn = Make.Button("StartButton", t, "Start");
		wheel.startBtn.transform.localPosition = new Vector3(0f, -417f, 0f);
		wheel.secondButtonGroup = Make.Obj("SecondButtons", t, active: false);
		Transform second = wheel.secondButtonGroup.transform;
		wheel.playBtn = Make.Button("PlayButton", second, "Play");
		wheel.againBtn = Make.Button("AgainButton", second, "Again");
		wheel.bigPlayBtn = Make.Button("BigPlayButton", second, "Play");
		// All three share y -700, so they overlap wherever more than one is active.
		foreach (GameObject button in new[] { wheel.playBtn, wheel.againBtn, wheel.bigPlayBtn })
			button.transform.localPosition = new Vector3(0f, -700f, 0f);
		// The Again button carries both an ad sign and a coin sign as children.
		wheel.adSignOnAgainBtn = Make.Sprite("AdSign", wheel.againBtn.transform, "icon_ad").gameObject;
		wheel.coinSignOnAgainBtn = Make.Sprite("CoinSign", wheel.againBtn.transform, "icon_coin").gameObject;
		wheel.slotHandleUp = Make.Sprite("SlotHandleUp", t, "handle_up").gameObject;
		wheel.slotHandleDown = Make.Sprite("SlotHandleDown", t, "handle_down").gameObject;
		wheel.slotHandleDown.SetActive(false);
		wheel.backLight = Make.Sprite("BackLight", t, "back_light").gameObject;
		wheel.backLight.SetActive(false);
		wheel.twinkleParent = Make.Obj("Twinkles", t);
		wheel.avocadoBody = Make.Sprite("SlotAvocado", t, "avocado_body").gameObject;
		wheel.avocadoBody.transform.localPosition = new Vector3(-338f, 0f, 0f);
		for (int i = 1; i <= 3; i++)
		{
			Make.Sprite("Twinkle" + i, wheel.twinkleParent.transform, "twinkle").gameObject.SetActive(false);
			Make.Sprite("Arm" + i, wheel.avocadoBody.transform, "avocado_arm").gameObject.SetActive(false);
		}
		popup.SetActive(false);
		return popup;
	}

	/// <summary>
	/// An inactive yes/no popup with a coin label; its buttons are not stored.
	/// </summary>
	static GameObject UseCoinForHint(Transform parent)
	{
		GameObject popup = Make.Obj("UseCoinForHintPopup", parent);
		UseCoinForHintPopupHandler handler = popup.AddComponent<UseCoinForHintPopupHandler>();
		handler.movePart = Make.Obj("MovePart", popup.transform);
		handler.coinText = Make.Label("CoinText", handler.movePart.transform);
		Make.Button("YesButton", handler.movePart.transform, "Yes");
		Make.Button("NoButton", handler.movePart.transform, "No");
		popup.SetActive(false);
		return popup;
	}

	/// <summary>
	/// Only the backdrop and the panel are hidden; the popup's own object is not deactivated here,
	/// and the panel is parked 4500 units below it.
	/// </summary>
	static void NotEnoughCoin(Transform parent)
	{
		NotEnoughCoinPopupHandler handler = Make.Obj("NotEnoughCoinPopup", parent).AddComponent<NotEnoughCoinPopupHandler>();
		handler.bg = Make.Button("Backdrop", handler.transform).GetComponent<UIButton>();
		handler.panel = Make.Sprite("Panel", handler.transform, "not_enough_coin").gameObject;
		handler.panel.transform.localPosition = new Vector3(0f, -4500f, 0f);
		handler.bg.gameObject.SetActive(false);
		handler.panel.SetActive(false);
	}
}
