// Stand-in for Unity Ads (UnityEngine.Advertisements): shows nothing, prints what was asked. A rewarded video answers nextResult,
// Skipped unless a test sets it, so no run skips a level for free.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult nextResult = ShowResult.Skipped;

		public static void Show()
		{
			Console.WriteLine("Advertisement.Show: video shown");
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("Advertisement.Show " + placementId + ": " + nextResult);
			showOptions.resultCallback(nextResult);
		}
	}
}
