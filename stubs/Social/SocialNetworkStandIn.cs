// Stand-in for the VK and FB sign-in and friends services (their SDKs and web APIs): the network named "vk" or "fb"
// over a JSON user directory whose path the environment variable SOCIAL_USERS_FILE gives; by default
// stubs/Social/SocialUsers.json beside the program: per network "me", "friendsInGame", "friendsNotInGame" (ids)
// and "users" (VK's fields id, first_name, last_name, photo_100, for FB too).
using System;
using System.Collections.Generic;
using System.IO;
using ObreDor.MiniJSON;
using UnityEngine;

namespace ObreDor.Social
{
    public class FBSocialPlayer : SocialPlayer
    {
        public override string Id
        {
            get { return "fb" + id; }
        }
    }

    public class SocialNetworkStandIn : ISocialNetwork
    {
        private readonly Dictionary<string, SocialPlayer> handedOut = new Dictionary<string, SocialPlayer>();
        private readonly HashSet<string> groups = new HashSet<string>();
        private SocialPlayer me;

        // The texts posted to the wall.
        public readonly List<string> wallPosts = new List<string>();

        public SocialNetworkStandIn(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
        public bool IsLoggedIn { get; private set; }
        public bool IsInitialized { get; private set; }

        public event Action<ISocialNetwork> Initialized;
        public event Action<ISocialNetwork> LoggedIn;
        public event Action<ISocialNetwork> LoggedOut;

        public void Init()
        {
            EngineHost.NextFrame(() =>
            {
                IsInitialized = true;
                Initialized.CallCallback(this);
            });
        }

        /// <summary>
        /// Signs in on a later frame with the directory's "me" and shows no dialog, unlike the
        /// networks' SDKs, which ask the user to sign in.
        /// </summary>
        public void Login()
        {
            EngineHost.NextFrame(() =>
            {
                me = Keep(Players("me"))[0];
                IsLoggedIn = true;
                LoggedIn.CallCallback(this);
            });
        }

        public void LogOut()
        {
            EngineHost.NextFrame(() =>
            {
                IsLoggedIn = false;
                LoggedOut.CallCallback(this);
            });
        }

        public void GetMe(Action<Result<SocialPlayer>> callback, bool force = false)
        {
            Answer(callback, () => me = Keep(Players("me"))[0]);
        }

        public void GetFriendsInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false)
        {
            Answer(callback, () => Keep(Players("friendsInGame")));
        }

        public void GetFriendsNotInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false)
        {
            Answer(callback, () => Keep(Players("friendsNotInGame")));
        }

        public void GetUsers(List<string> users, Action<Result<List<SocialPlayer>>> callback)
        {
            Answer(callback, () =>
            {
                List<SocialPlayer> all = Players("users");
                List<SocialPlayer> found = users.ConvertAll(id => all.Find(player => player.Id == id));
                return found.Contains(null) ? null : Keep(found);
            });
        }

        public void InviteFriend(SocialPlayer player, Action<bool> callback)
        {
            EngineHost.NextFrame(() => callback.CallCallback(
                IsLoggedIn && Players("friendsNotInGame").Exists(friend => friend.Id == player.Id)));
        }

        public SocialPlayer GetOfflineUser(string id)
        {
            SocialPlayer player;
            handedOut.TryGetValue(id, out player);
            return player;
        }

        public SocialPlayer GetOfflineMe
        {
            get { return me; }
        }

        public void JoinGroup(string groupName, Action<Result<bool>> callback)
        {
            Answer(callback, () =>
            {
                groups.Add(groupName);
                return true;
            });
        }

        public void IsGroupJoined(string groupName, Action<Result<bool>> callback)
        {
            Answer(callback, () => groups.Contains(groupName));
        }

        /// <summary>
        /// The image is ignored and the text is only kept in wallPosts; nothing is published,
        /// unlike a real wall post.
        /// </summary>
        public void PostToWall(byte[] image, string text, Action<Result<bool>> callback)
        {
            Answer(callback, () =>
            {
                wallPosts.Add(text);
                return true;
            });
        }

        /// <summary>
        /// Every method call fails in this stub, whatever the query.
        /// </summary>
        public void CallMethod(string query, Action<Result<string>> callback)
        {
            EngineHost.NextFrame(() => callback.CallCallback(Result<string>.RaiseError("No such method: " + query)));
        }

        // Answers on a later frame: an error when logged out or when the directory lacks the user.
        private void Answer<T>(Action<Result<T>> callback, Func<T> request)
        {
            EngineHost.NextFrame(() =>
            {
                if (!IsLoggedIn)
                {
                    callback.CallCallback(Result<T>.RaiseError("Not logged in"));
                    return;
                }
                T value = request();
                callback.CallCallback(value == null ? Result<T>.RaiseError("Unknown user") : new Result<T>(value));
            });
        }

        // The players of a directory entry: "me", a list of ids, or "users" (all).
        private List<SocialPlayer> Players(string entry)
        {
            string path = Environment.GetEnvironmentVariable("SOCIAL_USERS_FILE")
                ?? Path.Combine(AppContext.BaseDirectory, "stubs", "Social", "SocialUsers.json");
            var network = (Dictionary<string, object>)((Dictionary<string, object>)Json.Deserialize(File.ReadAllText(path)))[name];
            var ids = entry == "users" ? null : network[entry] as List<object> ?? new List<object> { network[entry] };
            var players = new List<SocialPlayer>();
            foreach (Dictionary<string, object> user in (List<object>)network["users"])
            {
                if (ids != null && !ids.Exists(id => id.ToString() == user["id"].ToString()))
                {
                    continue;
                }
                players.Add(name == "vk" ? VKSocialPlayer.DeserializeJson(user) : new FBSocialPlayer
                {
                    id = user["id"].ToString(),
                    name = user["first_name"].ToString(),
                    surname = user["last_name"].ToString(),
                    textureUrl = user["photo_100"].ToString(),
                });
            }
            return players;
        }

        // Players handed out are kept: the same player is handed out again.
        private List<SocialPlayer> Keep(List<SocialPlayer> players)
        {
            return players.ConvertAll(player =>
            {
                SocialPlayer kept;
                if (!handedOut.TryGetValue(player.Id, out kept))
                {
                    handedOut[player.Id] = kept = player;
                }
                return kept;
            });
        }
    }
}
