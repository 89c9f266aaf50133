// Stand-in for UnityEngine.Advertisements (Unity Ads): no ads are fetched or shown. After Initialize with a game id
// every placement is ready and a shown ad reports ShowResult.Finished; before it, a show reports Failed.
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
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static Advertisement() { Host.Resetting += () => isInitialized = false; }

		public static bool isInitialized { get; private set; }

		/// <summary>A game id is needed: an empty one fails the initialization.</summary>
		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = !string.IsNullOrEmpty(gameId);
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show() { Show(null, null); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
