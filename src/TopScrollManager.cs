/*
 * Supplies leaderboard rows to a dynamic scroll view, and a toggle switches between the general
 * top and the friends top. Each load shows a loading window, fetches entries from the server
 * leaderboard service, stores them in players and then calls scrollview.Init. The view then reads
 * Count and ObjectAtIndex to build the rows. At start, the window closes with an error message if
 * the player is not logged in.
 */
using System.Collections.Generic;
using ObreDor;
using ObreDor.Social;
using UnityEngine;
using UnityEngine.UI;

public class TopScrollManager : ScrollViewDelegate
{
    public SocialPlayerScrollItem prefab;
    public DynamicScrollView scrollview;
    public Toggle toggle;
    public Window topWindow;

    public Color meColor;

    private List<LeaderboardUser> players = new List<LeaderboardUser>();

    private void Start()
    {
        // Without a login, the toggle listener is never added and no top is loaded.
        if (SocialNetworkManager.CurrentSocial.IsLoggedIn == false)
        {
            HideWindow();
            OneButtonWindow.Show("Ошибка", "Нужно быть подключенным к социальной сети", null);
            return;
        }

        toggle.onValueChanged.AddListener(OnToggleChanged);
        InitializeCommonTop();
    }

    public void HideWindow()
    {
        topWindow.Hide();
    }

    /// <summary>
    /// friends is the toggle's new state: true loads the friends top and false loads the general
    /// top.
    /// </summary>
    public void OnToggleChanged(bool friends)
    {
        if (friends)
        {
            InitializeFriendsTop();
        }
        else
        {
            InitializeCommonTop();
        }
    }

    public void InitializeFriendsTop()
    {
        LoadingWindow.Show();
        InstancePool.Get<ServerLeaderboards>().GetFriendTops(result =>
        {
            LoadingWindow.Hide();
            if (result.HasError)
            {
                LoadingWindow.ShowError();
                return;
            }
            // players is replaced before Init so the view rebuilds from the new list.
            players = result.value;

            // The reply may arrive after the scroll view is destroyed.
            if (scrollview != null)
            {
                scrollview.Init();
            }
        }, true);
    }

    public void InitializeCommonTop()
    {
        LoadingWindow.Show();
        InstancePool.Get<ServerLeaderboards>().GetTops(result =>
        {
            if (result.HasError)
            {
                LoadingWindow.ShowError();
                return;
            }
            List<string> ids = new List<string>();
            players = result.value;
            foreach (var item in players)
            {
                ids.Add(item.userId);
            }

            // For the general top, the loading window stays up until the social network answers a
            // lookup of every listed user id.
            SocialNetworkManager.CurrentSocial.GetUsers(ids, usersResult =>
            {
                if (usersResult.HasError)
                {
                    LoadingWindow.ShowError();
                    return;
                }
                LoadingWindow.Hide();
                if (scrollview != null)
                {
                    scrollview.Init();
                }
            });
        });
    }

    public override int Count
    {
        get { return players.Count; }
    }

    public override GameObject ObjectAtIndex(int index)
    {
        var item = Instantiate(prefab);
        var user = players[index];

        // Rank is one-based, so index 0 shows place 1.
        item.placeLabel.text = (index + 1).ToString();
        item.PlayerNameLabel.text = user.displayName;
        item.ScoreLabel.text = user.maxResultTrack1.ToString();
        // The player's own row shows its rank and name in meColor.
        if (user.IsMe())
        {
            item.placeLabel.color = meColor;
            item.PlayerNameLabel.color = meColor;
        }
        user.GetTexture(texture =>
        {
            if (item != null && item.playersIcon != null)
            {
                item.playersIcon.texture = texture;
            }
        });

        return item.gameObject;
    }
}
