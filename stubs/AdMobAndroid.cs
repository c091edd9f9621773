// Stand-in for the ad plug-in: no ad is shown; it keeps the one banner and prints what is done
// with it.
using System;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	static bool hasBanner;

	public static void createBanner (string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		hasBanner = true;
		Console.WriteLine("banner created " + type + " " + placement);
	}

	public static void refreshAd ()
	{
		Console.WriteLine(hasBanner ? "banner refreshed" : "no banner to refresh");
	}

	public static void hideBanner (bool shouldHide)
	{
		Console.WriteLine(!hasBanner ? "no banner to " + (shouldHide ? "hide" : "show") : shouldHide ? "banner hidden" : "banner shown");
	}
}
