/*
 * In Awake, starts the Supersonic agent and copies the platform's Supersonic key and Unity Ads ID
 * into whichever ad managers are assigned, using the same key for Android and iOS.
 */
using UnityEngine;
using ObreDor.Configurator;
using ObreDor.Configurator.Fields;

public class SupersonicInitializer : MonoBehaviour
{
	public VideoManager videoManager;
	public InterstitialAdsManager interstitialAdsManager;
	string key = null;

	// Use this for initialization
	void Awake ()
	{
		Supersonic.Agent.start ();

		ObreDor.Configurator.PlatformConfiguration platformConfiguration = Configurator.PlatformConfiguration;
		key = platformConfiguration.supersonicId;
		if (videoManager != null) {
			videoManager.superSonicId = key;
			videoManager.unityAdsKey = platformConfiguration.unityAdsID;
		}

		if (interstitialAdsManager != null) {
			interstitialAdsManager.superSonicAdsAndroid = key;
			interstitialAdsManager.superSonicAdsiOS = key;
		}
	}

	void OnApplicationPause (bool isPaused)
	{
		// Forwards app pause and resume to the agent.
		if (isPaused) {
			Supersonic.Agent.onPause ();
		} else {
			Supersonic.Agent.onResume ();
		}
	}
}
