/*
 * Contract for plain and rewarded video ads; each kind has an availability check and a show call
 * that reports a Unity Advertisements ShowResult.
 */
using System;
using UnityEngine.Advertisements;

public interface IVideoAds
{
    bool CanShowVideo();
    void ShowVideo (Action<ShowResult> completed);
    bool CanShowRewarded();
    void ShowRewardedVideo (Action<ShowResult> completed);
}
