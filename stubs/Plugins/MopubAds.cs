// Stand-in for the MoPub ad plugin: an ad service, so it keeps the banner state and the
// interstitial count, and shows nothing.
using UnityEngine;

public class MopubAds : MonoBehaviour
{
	public static bool BannerShown;
	public static int InterstitFreq;
	public static int interstitialCounter;

	public static void ShowBanner() { BannerShown = true; }
	public static void StopBanner() { BannerShown = false; }
	public static void InterstitialEventOccurred(string placement) { interstitialCounter++; }
	public static bool isInterstitialGonnaShow() { return false; }
}
