using System;

public class SuperSonicInterstital : IInterstitialAds {

    /// <summary>
    /// Stays false until the SDK raises an availability event. Each event overwrites it.
    /// </summary>
    private bool available;

    public SuperSonicInterstital(string key)
    {
        Supersonic.Agent.initInterstitial(key, PlayerInfo.UID);
        SupersonicEvents.onInterstitialAvailabilityEvent += ISAvailability;
    }
    
    

    void ISAvailability(bool obj)
    {
        available = obj;
    }

    public bool CanShow()
    {
        return available;
    }

    public void Show(Action callback)
    {
        Supersonic.Agent.showInterstitial();
    }
}
