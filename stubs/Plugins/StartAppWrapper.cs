// Stand-in for the StartApp ad plugin: there is no ad, so the back key is never taken by one.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { }
		public static bool onBackPressed(string gameObjectName) { return false; }
	}
}
