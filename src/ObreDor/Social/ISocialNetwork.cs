/*
 * Declares a network selector (FB or VK) and a contract for a network client. Clients raise
 * Initialized, LoggedIn and LoggedOut events and expose state flags. Profile, friend, group,
 * wall-post and raw-query calls return asynchronously through callbacks that wrap values in
 * Result.
 */
using System;
using System.Collections.Generic;

namespace ObreDor.Social
{
	public enum SocialNetworkEnum {FB, VK}

	public interface ISocialNetwork
	{
		String                                          name { get; }

		event Action<ISocialNetwork> 					Initialized;
		event Action<ISocialNetwork> 					LoggedIn;
		event Action<ISocialNetwork> 					LoggedOut;

		void											Login();
		void											Init ();
		void											LogOut();
		/// <summary>
		/// The force flag defaults to false here and on both friend queries, so callers may leave
		/// it out.
		/// </summary>
		void											GetMe(Action<Result<SocialPlayer>> callback, bool force = false);
		void											GetFriendsInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false);
		void                                            GetUsers(List<String> users, Action<Result<List<SocialPlayer>>> callback);
		void											GetFriendsNotInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false);
		void											InviteFriend(SocialPlayer player, Action<Boolean> callback);

		Boolean 										IsLoggedIn { get; }
		Boolean 										IsInitialized { get; }

		/// <summary>
		/// Unlike the callback-based methods, these offline lookups return a SocialPlayer
		/// synchronously.
		/// </summary>
		SocialPlayer 									GetOfflineUser (String id);
		SocialPlayer									GetOfflineMe { get; } 

		void											JoinGroup(String groupName, Action<Result<Boolean>> callback);
		void											IsGroupJoined(String groupName, Action<Result<Boolean>> callback);

		void											PostToWall(Byte[] image, String text, Action<Result<Boolean>> callback);
		void											CallMethod(String query, Action<Result<String>> callback);
	}
}
