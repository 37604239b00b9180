// Stand-in for the PriveLio native bridge: only the quit call the game makes.
using UnityEngine;

namespace PriveLio
{
	public static class NativeInterface
	{
		public static void ApplicationQuit()
		{
			Application.Quit();
		}
	}
}
