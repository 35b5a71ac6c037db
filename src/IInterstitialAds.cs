/*
 * Contract for interstitial ads: an availability check and a Show call that takes a callback.
 */
using System;

public interface IInterstitialAds
{
    bool CanShow();
    void Show (Action callback);
}
