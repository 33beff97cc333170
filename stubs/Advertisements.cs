// Stand-in for the engine's ad service, which can't be had here: supported, ready once
// initialized; Show prints the placement and reports Finished to the given callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;

		public static bool isSupported => true;

		public static void Initialize(string gameId, bool testMode) => initialized = true;

		public static bool IsReady() => initialized;

		public static void Show(string placementId, ShowOptions options = null)
		{
			Console.WriteLine("Ad shown: " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
