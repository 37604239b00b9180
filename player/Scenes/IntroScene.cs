// IntroScene: the splash (IntroSceneManager with its fade cover) and the objects that live for
// the whole run (DontDestroyOnLoad): Director, SoundController, Utilities, AdDisplayer,
// ScreenshotSharer, InAppPurchaser and PremiumFeaturesManager.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using WellaZo;

public static class IntroScene
{
	public static void Build()
	{
		// The main camera keeps its default name "Main Camera".
		global::Build.Camera();

		GameObject cover = global::Build.Obj("Fader");
		global::Build.Renderer(cover, "Blank").color = new Color(0, 0, 0, 0);
		// IntroSceneManager fades with the controller on the transparent cover.
		global::Build.Obj("IntroSceneManager").AddComponent<IntroSceneManager>().fader = cover.AddComponent<FadeController>();

		global::Build.Obj("Director").AddComponent<Director>();

		SoundController sound = global::Build.Obj("SoundController").AddComponent<SoundController>();
		// Every public field of type SoundController.Sound gets a 0.5 s clip named after the
		// field.
		foreach (FieldInfo field in typeof(SoundController).GetFields())
			if (field.FieldType == typeof(SoundController.Sound))
				field.SetValue(sound, new SoundController.Sound(global::Build.Clip(field.Name)));
		// There is one 30 s clip per BG_NAME entry, each named "gameBGM_" plus the enum name.
		sound.gameBGM = new SoundController.Sound[Enum.GetValues(typeof(BG_NAME)).Length];
		for (int i = 0; i < sound.gameBGM.Length; i++)
			sound.gameBGM[i] = new SoundController.Sound(global::Build.Clip("gameBGM_" + (BG_NAME)i, 30f));
		// This runs after the reflection loop, so it stretches the background clip from 0.5 s to
		// 30 s.
		sound.background.clip.length = 30f;

		global::Build.Obj("Utilities").AddComponent<Utilities>();
		global::Build.Obj("AdDisplayer").AddComponent<AdDisplayer>();
		global::Build.Obj("ScreenshotSharer").AddComponent<ScreenshotSharer>();
		InAppPurchaser purchaser = global::Build.Obj("InAppPurchaser").AddComponent<InAppPurchaser>();
		// The price uses integer division by 35, so 35 gives "$1.99", 190 gives "$5.99", 385 gives
		// "$11.99", 810 gives "$23.99" and 2065 gives "$59.99". The product names are "coins35"
		// and so on.
		purchaser.heartPacks = new[] { 35, 190, 385, 810, 2065 }.Select(value => new InAppPurchaser.CoinPack { productName = "coins" + value, value = value, priceString = "$" + value / 35 + ".99" }).ToArray();
		global::Build.Obj("PremiumFeaturesManager").AddComponent<PremiumFeaturesManager>();
	}
}
