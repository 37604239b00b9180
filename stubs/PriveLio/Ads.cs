// Stand-in for the PriveLio ad manager (AdManagerV3) and its ad config: a plain ad network that
// "shows" an ad at once and reports it watched. Whether a rewarded video is available is a
// setting, on by default. Interstitials need Run(), stop for good after Stop() (ads removed), and
// wait out SkipInterstitial(seconds) of engine time. Each ad shown is logged.
using System;
using PriveLio.Promotion;
using UnityEngine;

public class AdManagerV3
{
	/// <summary>Whether a rewarded video can be shown (a setting; on by default).</summary>
	public static bool VideoAvailable = true;

	/// <summary>The ad zones by situation; a zone for every situation, with no delay, by default.</summary>
	public static AdConfig Config { get; set; } = new AdConfig();

	bool running, stopped;
	float skipUntil = float.MinValue;

	public int VideosShown { get; private set; }
	public int InterstitialsShown { get; private set; }

	public Banner BannerInst { get; } = new Banner();

	public class Banner
	{
		public bool IsVisible { get; internal set; }
	}

	/// <summary>Starts the ad network; the banner shows unless ads were stopped.</summary>
	public void Run()
	{
		running = true;
		if (!stopped) BannerInst.IsVisible = true;
		Debug.Log("[Ads] run");
	}

	/// <summary>Stops interstitials and the banner for good (rewarded videos stay available).</summary>
	public void Stop()
	{
		stopped = true;
		BannerInst.IsVisible = false;
		Debug.Log("[Ads] stopped");
	}

	/// <summary>Holds interstitials back for this many seconds of engine time.</summary>
	public void SkipInterstitial(float seconds)
	{
		skipUntil = Time.time + seconds;
		Debug.Log("[Ads] interstitials held for " + seconds + " s");
	}

	public void HideBanner()
	{
		BannerInst.IsVisible = false;
	}

	public bool IsPossibleToShowVideo()
	{
		return VideoAvailable;
	}

	/// <summary>Shows a rewarded video at once; onResult(true) when it was watched.</summary>
	public void ShowVideo(string situation, Action<bool> onResult, int option = 0)
	{
		bool shown = IsPossibleToShowVideo();
		if (shown) VideosShown++;
		Debug.Log("[Ads] video '" + situation + "': " + (shown ? "watched" : "not available"));
		if (onResult != null) onResult(shown);
	}

	public bool IsPossibleToShowInterstitial(string situation)
	{
		return running && !stopped && Time.time >= skipUntil;
	}

	/// <summary>Shows an interstitial at once when possible; interstitialClose(shown) follows either way.</summary>
	public void ShowInterstitial(string situation, bool isForced = false, Action<bool> interstitialClose = null)
	{
		bool shown = IsPossibleToShowInterstitial(situation);
		if (shown) InterstitialsShown++;
		Debug.Log("[Ads] interstitial '" + situation + "': " + (shown ? "shown" : "not shown"));
		if (interstitialClose != null) interstitialClose(shown);
	}
}

namespace PriveLio.Promotion
{
	/// <summary>Where and how an interstitial is offered; Delay is in seconds.</summary>
	public class InterstitialZone
	{
		public string Situation;
		public float Delay;
	}

	/// <summary>The ad zones: DefaultDelay for every situation.</summary>
	public class AdConfig
	{
		public float DefaultDelay = 0f;

		public InterstitialZone GetZoneByCondition(string situation, bool isVideo)
		{
			return new InterstitialZone { Situation = situation, Delay = DefaultDelay };
		}
	}
}
