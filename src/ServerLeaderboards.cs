/*
 * Reads leaderboard rows from the Parse scores table as lists of LeaderboardUser wrapped in
 * Result. GetTops takes the top rows overall. GetFriendTops asks the current network for friends
 * in the game, then for me, and only then queries the rows of those users. Both go through Find,
 * which orders by score and turns a failed query into an error Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObreDor.Constants;
using ObreDor.Social;
using Parse;

public class ServerLeaderboards
{
    public const string SCORE = "maxResultTrack1";
    /// <summary>
    /// GetTops asks for at most this many rows, highest scores first.
    /// </summary>
    private const int TOP_COUNT = 100;

    private Result<List<LeaderboardUser>> friendTops;

    public void GetTops(Action<Result<List<LeaderboardUser>>> callback)
    {
        Find(new ParseQuery<ParseObject>(ParseConstants.SCORES_TABLE).Limit(TOP_COUNT), callback);
    }

    /// <summary>
    /// My friends in the game and me; the last answer is given again unless force.
    /// </summary>
    public void GetFriendTops(Action<Result<List<LeaderboardUser>>> callback, bool force)
    {
        // Only a successful answer is stored, so after an error the next call asks again even
        // without force.
        if (friendTops != null && !force)
        {
            callback.CallCallback(friendTops);
            return;
        }
        // Captured once, so GetMe below goes to the same network as GetFriendsInGame even if the
        // current network changes meanwhile.
        ISocialNetwork social = SocialNetworkManager.CurrentSocial;
        social.GetFriendsInGame(friends =>
        {
            if (friends.HandleError(callback))
            {
                return;
            }
            social.GetMe(me =>
            {
                if (me.HandleError(callback))
                {
                    return;
                }
                // Friends with ids fb1 and fb2 plus me as fb3 give a query for rows whose user id
                // is one of those three.
                List<string> ids = friends.value.ConvertAll(friend => friend.Id);
                ids.Add(me.value.Id);
                var query = new ParseQuery<ParseObject>(ParseConstants.SCORES_TABLE).WhereContainedIn(ParseConstants.USER_ID, ids);
                Find(query, result =>
                {
                    if (!result.HasError)
                    {
                        friendTops = result;
                    }
                    callback.CallCallback(result);
                });
            });
        });
    }

    // The rows highest first, answered on the main thread.
    private void Find(ParseQuery<ParseObject> query, Action<Result<List<LeaderboardUser>>> callback)
    {
        query.OrderByDescending(SCORE).FindAsync().OnMainThread().Then(task =>
        {
            if (task.IsFaulted)
            {
                // The base exception's message is used, so an error wrapped in an
                // AggregateException gives its inner text.
                callback.CallCallback(Result<List<LeaderboardUser>>.RaiseError(task.Exception.GetBaseException().Message));
                return;
            }
            // Each row becomes a LeaderboardUser; no matching rows gives an empty list, not an
            // error.
            callback.CallCallback(new Result<List<LeaderboardUser>>(task.Result.Select(row => new LeaderboardUser(row)).ToList()));
        });
    }
}
