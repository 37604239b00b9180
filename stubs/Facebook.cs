// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init marks the SDK ready and calls back;
// ActivateApp logs the app-activation event.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete = null)
		{
			IsInitialized = true;
			Debug.Log("[Facebook] initialized");
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			if (!IsInitialized)
			{
				Debug.LogWarning("[Facebook] ActivateApp before Init");
				return;
			}
			Debug.Log("[Facebook] app activated");
		}
	}
}
