// Stand-in for the PriveLio platform SDK's start-up: Platform.Init() fills the game's
// PriveLio.Context fields with the stand-in services, PlatformContext tells whether this is the
// first launch, and IsGDPRAgreed reads the stored GDPR answer.
using System;
using System.Reflection;
using UnityEngine;

namespace PriveLio
{
	public static class Platform
	{
		/// <summary>
		/// Sets every still-empty static field of the game's PriveLio.Context whose type is one of
		/// these stand-ins to a new instance of it. The class is found by name among the loaded
		/// assemblies, since the stand-ins cannot refer to the game's code. Calling it again keeps
		/// the instances already there.
		/// </summary>
		public static void Init()
		{
			Assembly mine = typeof(Platform).Assembly;
			Type context = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				context = asm.GetType("PriveLio.Context", false);
				if (context != null) break;
			}
			if (context == null)
			{
				Debug.LogWarning("PriveLio.Platform.Init: no PriveLio.Context class is loaded.");
				return;
			}
			foreach (FieldInfo field in context.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type type = field.FieldType;
				if (type.Assembly != mine || !type.IsClass || type.IsAbstract || field.IsInitOnly || field.IsLiteral)
					continue;
				if (field.GetValue(null) != null)
					continue;
				field.SetValue(null, Activator.CreateInstance(type, true));
			}
		}

		/// <summary>Whether the player has agreed to the GDPR dialog (BMGDPR.ShowGDPR).</summary>
		public static bool IsGDPRAgreed
		{
			get { return PlayerPrefs.GetInt(BMGDPR.AgreedKey, 0) == 1; }
		}
	}

	/// <summary>What the platform knows of this launch.</summary>
	public class PlatformContext
	{
		const string LaunchedKey = "PriveLio.Platform.Launched";

		/// <summary>True on the very first launch only (a flag in PlayerPrefs marks later ones).</summary>
		public bool isFirstRun;

		public PlatformContext()
		{
			isFirstRun = !PlayerPrefs.HasKey(LaunchedKey);
			if (isFirstRun)
			{
				PlayerPrefs.SetInt(LaunchedKey, 1);
				PlayerPrefs.Save();
			}
		}
	}
}
