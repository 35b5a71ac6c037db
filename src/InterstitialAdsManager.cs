/*
 * Holds one scene-wide list of interstitial ad providers behind a static Instance. Awake claims
 * Instance, Start adds a provider keyed for the current platform, and the static methods read that
 * list, so they rely on both having run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class InterstitialAdsManager : MonoBehaviour {

    public string superSonicAdsAndroid;
    public string superSonicAdsiOS;

    private readonly List<IInterstitialAds> ads = new List<IInterstitialAds>();

    public static InterstitialAdsManager Instance { get; private set; }

    void Awake ()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

	void Start ()
	{
	    var platformKey = UnityExtensions.platform == RuntimePlatform.IPhonePlayer
	        ? superSonicAdsiOS
	        : superSonicAdsAndroid;

        ads.Add(new SuperSonicInterstital(platformKey));
	}
	
    public static bool CanShow()
    {
        return Instance.ads.Any(ad => ad.CanShow());
    }

    public static void ShowInterstitial(Action callback)
    {
        // Tries providers in list order and shows only the first ready one.
        foreach (var ad in Instance.ads)
        {
            if (!ad.CanShow())
                continue;
            
            ad.Show(callback);
            break;
        }
    }
}
