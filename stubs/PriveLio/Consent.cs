// Stand-in for the PriveLio consent dialogs (BMGDPR, BMTerms): answers are kept in PlayerPrefs;
// showing a dialog records the player's agreement and calls back at once.
using System;
using UnityEngine;

public static class BMGDPR
{
	public const string AgreedKey = "PriveLio.GDPR.Agreed";

	/// <summary>Whether the player is in the EU (a setting; off by default).</summary>
	public static bool InEU = false;

	public static bool IsEU()
	{
		return InEU;
	}

	/// <summary>Shows the GDPR dialog; the player agrees, which is stored, then onResult(true).</summary>
	public static void ShowGDPR(object param, Action<bool> onResult)
	{
		PlayerPrefs.SetInt(AgreedKey, 1);
		PlayerPrefs.Save();
		Debug.Log("[Consent] GDPR agreed");
		if (onResult != null) onResult(true);
	}
}

public static class BMTerms
{
	public const string AgreedKey = "PriveLio.Terms.Agreed";

	public static bool IsTermsAgree()
	{
		return PlayerPrefs.GetInt(AgreedKey, 0) == 1;
	}

	/// <summary>Shows the terms; the player agrees, which is stored.</summary>
	public static void ShowTerms()
	{
		PlayerPrefs.SetInt(AgreedKey, 1);
		PlayerPrefs.Save();
		Debug.Log("[Consent] terms agreed");
	}
}
