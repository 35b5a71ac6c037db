/*
 * Adapts the Supersonic agent to IVideoAds, routing plain video requests through the rewarded
 * video calls; the callback stored by ShowRewardedVideo is called with Finished when the reward
 * event fires.
 */
using System;
using UnityEngine.Advertisements;

public class SuperSonicVideoAds : IVideoAds
{
	private Action<ShowResult> completedAction;
	public SuperSonicVideoAds (string uniqueUserId,string appKey)
	{
		Supersonic.Agent.initRewardedVideo (appKey, uniqueUserId);
		Supersonic.Agent.initOfferwall (appKey, uniqueUserId);
		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoFinished;
	}

	private void RewardedVideoFinished (SupersonicPlacement placement)
	{
		completedAction.CallCallback(ShowResult.Finished);
	}

	public bool CanShowVideo ()
	{
		return CanShowRewarded ();
	}

	public void ShowVideo (Action<ShowResult> completed)
	{
		ShowRewardedVideo (completed);
	}

	public bool CanShowRewarded ()
	{
		return Supersonic.Agent.isRewardedVideoAvailable ();
	}

	public void ShowRewardedVideo (Action<ShowResult> completed)
	{
		// Stored before showing so the reward event finds it; a later show replaces it.
		this.completedAction = completed;
		Supersonic.Agent.showRewardedVideo ();
	}
}
