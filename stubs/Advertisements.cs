// Stand-in for the ad service (UnityEngine.Advertisements), which can't be had here: it always has
// a video ready and reports it watched to the end; a test may make it not ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public static class Advertisement
	{
		public static bool ready = true;
		public static bool IsReady() => ready;
		public static void Show(string placement, Action<ShowResult> resultCallback = null)
		{
			Debug.Log("Ad " + placement + (ready ? " shown" : " not ready"));
			resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
