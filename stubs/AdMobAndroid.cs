// Stand-in for Prime31's AdMob plug-in (Prime31): an interstitial is ready once requested, and showing it uses it up.
using System;

namespace Prime31
{
	/// <summary>
	/// Ready at once, unlike the plug-in's asynchronous load.
	/// </summary>
	public static class AdMobAndroid
	{
		private static bool interstitialReady;

		public static bool isInterstitialReady()
		{
			return interstitialReady;
		}

		public static void requestInterstitial(string adUnitId)
		{
			Console.WriteLine("AdMobAndroid.requestInterstitial " + adUnitId);
			interstitialReady = true;
		}

		public static void displayInterstitial()
		{
			if (interstitialReady)
			{
				Console.WriteLine("AdMobAndroid.displayInterstitial");
				interstitialReady = false;
			}
		}
	}
}
