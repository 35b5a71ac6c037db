using System;
using ObreDor.Constants;
using ObreDor.Social;
using Parse;
using UnityEngine;

/// <summary>
/// A score row; name and picture come from the social network's user, which must have been handed out.
/// </summary>
public class LeaderboardUser
{
    public string userId;
    public int maxResultTrack1;

    public LeaderboardUser(ParseObject row)
    {
        userId = row.Get<string>(ParseConstants.USER_ID);
        maxResultTrack1 = row.Get<int>(ServerLeaderboards.SCORE);
    }

    public string displayName
    {
        get { return User.DisplayName; }
    }

    public void GetTexture(Action<Texture> callback)
    {
        User.GetTexture(callback);
    }

    public bool IsMe()
    {
        return userId == SocialNetworkManager.CurrentSocial.GetOfflineMe.Id;
    }

    private SocialPlayer User
    {
        get { return SocialNetworkManager.CurrentSocial.GetOfflineUser(userId); }
    }
}
