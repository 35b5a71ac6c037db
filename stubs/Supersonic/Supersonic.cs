// Stand-in for the Supersonic ads SDK: no network. init… makes that ad kind available on the next frame
// (interstitial: raising its availability event); show… of an available kind raises its event on the next
// frame (interstitial: close; rewarded video: rewarded). Other calls and the interstitial key are logged.
using System;
using UnityEngine;

public class Supersonic : SupersonicIAgent
{
    public static readonly SupersonicIAgent Agent = new Supersonic();

    bool rewarded, interstitial, offerwall;

    public void start()
    {
        Debug.Log("Supersonic start");
    }

    public void onResume()
    {
        Debug.Log("Supersonic resume");
    }

    public void onPause()
    {
        Debug.Log("Supersonic pause");
    }

    public void setAge(int age)
    {
        Debug.Log("Supersonic age " + age);
    }

    public void setGender(string gender)
    {
        Debug.Log("Supersonic gender " + gender);
    }

    public void initRewardedVideo(string appKey, string userId)
    {
        // Availability becomes true silently, where the SDK reports rewarded video availability
        // changes through an event.
        EngineHost.NextFrame(() => rewarded = true);
    }

    public void showRewardedVideo()
    {
        showRewardedVideo("DefaultRewardedVideo");
    }

    public bool isRewardedVideoAvailable()
    {
        return rewarded;
    }

    public void showRewardedVideo(string placementName)
    {
        if (rewarded)
            EngineHost.NextFrame(() => SupersonicEvents.RaiseRewarded(getPlacementInfo(placementName)));
    }

    public SupersonicPlacement getPlacementInfo(string name)
    {
        return new SupersonicPlacement { placementName = name };
    }

    public void initInterstitial(string appKey, string userId)
    {
        Debug.Log("Supersonic interstitial " + appKey);
        EngineHost.NextFrame(() =>
        {
            interstitial = true;
            SupersonicEvents.RaiseInterstitialAvailability(true);
        });
    }

    public void showInterstitial()
    {
        if (interstitial)
            EngineHost.NextFrame(SupersonicEvents.RaiseInterstitialClose);
    }

    public bool isInterstitialAdAvailalbe()
    {
        return interstitial;
    }

    public void initOfferwall(string appKey, string userId)
    {
        EngineHost.NextFrame(() => offerwall = true);
    }

    public void showOfferwall()
    {
        Debug.Log("Supersonic offerwall " + offerwall);
    }

    public bool isOfferwallAvailable()
    {
        return offerwall;
    }

    public void getOfferwallCredits()
    {
        Debug.Log("Supersonic offerwall credits");
    }
}

public static class SupersonicEvents
{
    public static event Action<bool> onInterstitialAvailabilityEvent;
    public static event Action onInterstitialCloseEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;

    internal static void RaiseInterstitialAvailability(bool available)
    {
        if (onInterstitialAvailabilityEvent != null) onInterstitialAvailabilityEvent(available);
    }

    internal static void RaiseInterstitialClose()
    {
        if (onInterstitialCloseEvent != null) onInterstitialCloseEvent();
    }

    internal static void RaiseRewarded(SupersonicPlacement placement)
    {
        if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement);
    }
}

public class SupersonicPlacement
{
    public string placementName;
}
