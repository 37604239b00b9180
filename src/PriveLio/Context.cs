/*
 * Global static slots for shared platform, analytics, ad and attribution helpers, readable and
 * writable from anywhere; this class never initializes them itself.
 */
using UnityEngine;

namespace PriveLio
{
	public static class Context
	{
		public static PlatformContext BMPlatform;
		public static UncleBillContext UncleBill;
		public static FlurryHelper Flurry;
		public static DWATTHelper DWATT;
		public static AdManagerV3 AdManager;
		public static AppsFlyerManager AppsFlyerHelper;
	}
}
