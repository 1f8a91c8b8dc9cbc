// Stand-in for the AdColony video ad service: a plain stand-in, no videos. Configure reports each zone
// available one second of game time later, as the service does once an ad is ready; ShowVideoAd reports
// the video started, and finished one second later.
using System;
using UnityEngine;

public enum ADCVideoZoneType { None, Interstitial, V4VC }

public static class AdColony
{
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action<bool, string> OnAdAvailabilityChange;

	public static void Configure(string version, string appId, string[] zoneIds)
	{
		Console.WriteLine("[adcolony] configured app " + appId + " version " + version);
		foreach (string zone in zoneIds)
			Host.After(1f, () => { if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone); });
	}

	internal static void Reset() { OnVideoStarted = null; OnVideoFinished = null; OnV4VCResult = null; OnAdAvailabilityChange = null; }

	public static void ShowVideoAd()
	{
		Console.WriteLine("[adcolony] video shows");
		if (OnVideoStarted != null) OnVideoStarted();
		Host.After(1f, () => { if (OnVideoFinished != null) OnVideoFinished(true); });
	}
}
