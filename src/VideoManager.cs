using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

/// <summary>
/// Video manager
/// </summary>
public class VideoManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Actually there are will be instatiated all advertisement networks. The one
    /// that will be able to serve the request as the result will go and serve.
    /// </summary>
    public static VideoManager Instance { get; private set; }

    [UnityEngine.SerializeField]
    [UnityEngine.Header("UnityAds")]
    public string unityAdsKey;

    [UnityEngine.SerializeField]
    public string unityAdsVideoZone = "defaultZone";

    [UnityEngine.SerializeField]
    public string unityAdsRewardedZone = "rewardedVideoZone";


    public string superSonicId;

    private readonly List<IVideoAds> videoAds = new List<IVideoAds>(); 

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    void Start()
    {
        videoAds.Add(new UnityAdsVideoAds(unityAdsKey,unityAdsRewardedZone,unityAdsVideoZone));
		videoAds.Add(new SuperSonicVideoAds(PlayerInfo.UID,superSonicId));
    }

	public static bool CanShowRewardedVideo()
	{
		return Instance.videoAds.Any(ad => ad.CanShowRewarded());
	}

    /// <summary>
    /// Returns true if any advertisement network can show full screen video.
    /// </summary>
    public static bool CanShowVideo()
    {
        return Instance.videoAds.Any(ad => ad.CanShowVideo());
    }

	public static void ShowRewardedVideo(Action<ShowResult> callback)
	{
		foreach (var videoAd in Instance.videoAds)
		{
			if (!videoAd.CanShowRewarded()) continue;

			videoAd.ShowRewardedVideo(callback);
			break;
		}
	}

    /// <summary>
    /// Shows full screen video. Be carefull coz you'll not have any controll over playing.
    /// </summary>
    public static void ShowVideo(Action<ShowResult> callback)
    {
        foreach (var videoAd in Instance.videoAds)
        {
            if (!videoAd.CanShowVideo()) continue;

            videoAd.ShowVideo(callback);
            break;
        }
    }
}
