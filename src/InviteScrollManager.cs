/*
 * Fills the list of friends who can be invited. On Start it shows the loading window and asks the
 * current social network for friends not in the game. On success it keeps them and initializes the
 * scroll view, which then asks Count and ObjectAtIndex for its rows. On error the loading window
 * shows the error and the list stays empty.
 */
using System.Collections.Generic;
using ObreDor;
using ObreDor.Social;
using UnityEngine;

public class InviteScrollManager : ScrollViewDelegate
{
    public SocialPlayerInviteItem prefab;
    public DynamicScrollView scrollview;

    /// <summary>
    /// Starts empty, so Count is 0 until the network answers.
    /// </summary>
    private List<SocialPlayer> friends = new List<SocialPlayer>();

    private void Start()
    {
        LoadingWindow.Show();
        SocialNetworkManager.CurrentSocial.GetFriendsNotInGame(result =>
        {
            LoadingWindow.Hide();
            if (result.HasError)
            {
                LoadingWindow.ShowError();
                return;
            }
            friends = result.value;
            scrollview.Init();
        });
    }

    public override int Count
    {
        get { return friends.Count; }
    }

    public override GameObject ObjectAtIndex(int index)
    {
        // Each row is a fresh copy of the prefab, filled with the friend at that index.
        var item = Instantiate(prefab);
        item.Init(friends[index]);
        return item.gameObject;
    }
}
