/*
 * Implements IVideoAds over Unity Ads with separate zones for plain and rewarded videos; both Can
 * checks require the SDK to be initialized and the zone to be ready.
 */
using System;
using UnityEngine.Advertisements;

public class UnityAdsVideoAds : IVideoAds
{
    private string videoZone;
    private string rewardedVideoZone;

    public UnityAdsVideoAds(string appId,string rewardedVideoZone,string videoZone)
    {
        if (!Advertisement.isSupported)
        {
            // On unsupported platforms the zones stay null and the SDK is never initialized, so
            // CanShowVideo and CanShowRewarded return false.
            return;
        }

        this.videoZone = videoZone;
        this.rewardedVideoZone = rewardedVideoZone;

        Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
        // The false argument turns test mode off.
        Advertisement.Initialize(appId,false);
    }

    public bool CanShowVideo()
    {
        return Advertisement.isInitialized && Advertisement.IsReady(videoZone);
    }

    public void ShowVideo(Action<ShowResult> callback)
    {
        Advertisement.Show(videoZone, new ShowOptions { resultCallback = result =>
        {
            callback.CallCallback(result);
        }});
    }

	public bool CanShowRewarded ()
	{
		return Advertisement.isInitialized && Advertisement.IsReady(rewardedVideoZone);
	}

	public void ShowRewardedVideo (Action<ShowResult> callback)
	{
		Advertisement.Show(rewardedVideoZone, new ShowOptions { resultCallback = result =>
			{
				callback.CallCallback(result);
			}});
	}
}
