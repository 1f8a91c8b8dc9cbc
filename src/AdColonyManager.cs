/*
 * Wires the AdColony plugin to the game: a singleton, found or created on first access, registers
 * its callbacks in Start and then configures the plugin with the Android app and zone ids. The
 * video start and finish callbacks mute and unmute all game audio through AudioManager.
 * Availability changes are copied into GameManager.videoAvailable, and the first available video
 * is shown automatically.
 */
using UnityEngine;

/// <summary>
/// Pairs a zone id with its zone type; the constructor sets both.
/// </summary>
public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;		// The type of zone.
	public string zoneId = string.Empty;	// The zone_id as assigned by AdColony's Control Panel.
	
	
	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}

public class AdColonyManager : MonoBehaviour {
	public string iOSAppId , iOSZoneId; 					
	public string androidApId , androidZoneId;
	
	[HideInInspector] 
	public bool started = false;
	
	private bool showed = false; 
	
	private static AdColonyManager mInstance = null;
	/// <summary>
	/// Returns the existing manager, searching the scene on first access and creating a new
	/// GameObject with the component if none is found.
	/// </summary>
	public static AdColonyManager instance
	{
		get{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(AdColonyManager)) as AdColonyManager;
			 
							
				if(mInstance == null)
				{
					mInstance = new GameObject("AdColonyManager").AddComponent<AdColonyManager>();					
				} 
			} 
			return mInstance;
		}
	}

	// Use this for initialization
	void Start () {
		// Keeps the object across scene loads so the registered callbacks stay live.
		DontDestroyOnLoad(gameObject);
		
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		started = false;
		
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	
		AdColony.Configure("1.0",
		                   androidApId,
				            new string[] { androidZoneId});
	}
	
	public void ShowVideoAd()
	{
		
		AdColony.ShowVideoAd ();
	}
	
	void OnVideoStarted()
	{
		AudioManager.instance.MuteMusic(true);
		Debug.Log ("On Video Started");
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log ("On Video Finished, and Ad was shown: " + ad_was_shown);
		AudioManager.instance.MuteMusic(false);
	}
	
	void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{
			Debug.Log ("V4VC SUCCESS: name = " + name + ", amount = " + amount);
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");
		}
	}
	
	void OnAdAvailabilityChange(bool avail, string zone_id)
	{
		Debug.Log ("Ad Availability Changed to available=" + avail + " In zone: " + zone_id);
		GameManager.videoAvailable = avail;
		
		// show the video only once, the first time one becomes available
		if(avail && !showed)
		{
			AudioManager.instance.MuteMusic(true);
			// Set before ShowVideoAd so that later availability events skip this branch.
			showed = true;
			AdColony.ShowVideoAd();
			Debug.Log ("*********** SHOW VIDEO");
		}
	}
}
