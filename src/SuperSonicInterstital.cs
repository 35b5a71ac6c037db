/*
 * Adapts the Supersonic interstitial SDK to IInterstitialAds: construction starts the SDK and
 * subscribes to its events, availability events drive CanShow, and Show stores a callback the
 * close event runs.
 */
using System;

public class SuperSonicInterstital : IInterstitialAds {

    private bool available;
    private Action closeCallback;

    public SuperSonicInterstital(string key)
    {
        Supersonic.Agent.initInterstitial(key, PlayerInfo.UID);
        SupersonicEvents.onInterstitialAvailabilityEvent += ISAvailability;
        SupersonicEvents.onInterstitialCloseEvent += ISClose;
    }
    
    

    void ISAvailability(bool isAvailable)
    {
        available = isAvailable;
    }

    void ISClose()
    {
        Action callback = closeCallback;
        // Cleared first, so each stored callback runs at most once.
        closeCallback = null;
        callback.CallCallback();
    }

    public bool CanShow()
    {
        return available;
    }

    public void Show(Action callback)
    {
        closeCallback = callback;
        Supersonic.Agent.showInterstitial();
    }
}
