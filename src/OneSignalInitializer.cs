/*
 * On Start, initializes OneSignal from the current configuration, also passing the Google console
 * ID only on Android.
 */
using UnityEngine;
using ObreDor.Configurator.Fields;
using ObreDor.Configurator;

public class OneSignalInitializer : MonoBehaviour {
	void Start () 
	{
		Configuration configuration = Configurator.CurrentConfiguration;
		if (UnityExtensions.platform == RuntimePlatform.Android)
		{
			OneSignal.Init(configuration.oneSignalId, configuration.googleConsoleID);
		}
		else {
			OneSignal.Init (configuration.oneSignalId);
		}
	}
}
