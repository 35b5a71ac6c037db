/*
 * Covers the social login flow and the views that depend on it: login and logout buttons, objects
 * shown or hidden by login state, the login window, the tops and invite windows filled from canned
 * player data, and VK user parsing. Tests log in through LogIn or the buttons, and
 * WindowsTests.Open registers the window prefabs and creates the Windows component that Show and
 * GetCountCreated use. Rows and NameColor read the scroll view's current items. Most steps run
 * frames or seconds afterwards, since login, loading and window closing are only checked once host
 * time has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObreDor;
using ObreDor.Social;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Social log in and out, views that follow it, the tops window, invites, VK users.
public class SocialTests : GameTest
{
    /// <summary>
    /// A login button object named "Login" bound to the given network.
    /// </summary>
    static GameObject LoginButton(SocialNetworkEnum n)
    {
        var b = new GameObject("Login");
        b.AddComponent<SocialNetworkLoginButton>().socialNetwork = n;
        return b;
    }

    static string[] Rows(TopScrollManager t)
    {
        // One string per row: place, name, score and icon texture name with its URL prefix
        // removed.
        return t.scrollview.currentItems.Select(g => g.GetComponent<SocialPlayerScrollItem>()).Select(i => i.placeLabel.text + " "
            + i.PlayerNameLabel.text + " " + i.ScoreLabel.text + " " + i.playersIcon.texture.name.Replace("https://example.com/vk/", "")).ToArray();
    }

    static Color NameColor(TopScrollManager t, int i)
    {
        return t.scrollview.currentItems[i].GetComponent<SocialPlayerScrollItem>().PlayerNameLabel.color;
    }

    [Fact]
    public void LoginButtonsChooseNetworkLogInAndOut()
    {
        int changed = 0, logins = 0;
        SocialNetworkManager.SocialNetworkChanged += () => changed++;
        var b = LoginButton(SocialNetworkEnum.FB);
        // The click chooses FB and starts the login; LoggedIn is subscribed after the click and
        // still counts this first login, which completes within two frames.
        b.SendMessage("OnClick");
        var s = SocialNetworkManager.CurrentSocial;
        s.LoggedIn += n => logins++;
        EngineHost.RunFrames(2);
        Assert.Equal("fb", s.name);
        Assert.True(s.IsLoggedIn);
        var logout = new GameObject("Logout").AddComponent<SocialNetworkLogoutButton>().gameObject;
        logout.SendMessage("OnClick");
        EngineHost.RunFrames(1);
        Assert.False(s.IsLoggedIn);
        b.SendMessage("OnClick");
        EngineHost.RunFrames(1);
        Assert.True(s.IsLoggedIn);
        logout.SendMessage("OnClick");
        // Logout and a ButtonSocialLogin click come in the same frame; after two frames the user
        // is logged in again.
        new GameObject("Login").AddComponent<ButtonSocialLogin>().SendMessage("OnClick");
        EngineHost.RunFrames(2);
        Assert.True(s.IsLoggedIn);
        // Only the first click changes the network; clicking FB again raises no change, and the
        // three logins are the three log-in clicks.
        Assert.Equal(1, changed);
        Assert.Equal(3, logins);
    }

    [Fact]
    public void ObjectsShowAndHideWithTheLogin()
    {
        var on = new GameObject("On");
        // With show set the object is active only while logged in; the default is the reverse.
        on.AddComponent<ShowIfLoginedToSocialNetwork>().show = true;
        var off = new GameObject("Off");
        off.AddComponent<ShowIfLoginedToSocialNetwork>();
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { false, true }, new[] { on.activeSelf, off.activeSelf });
        var s = LogIn();
        Assert.Equal(new[] { true, false }, new[] { on.activeSelf, off.activeSelf });
        s.LogOut();
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { false, true }, new[] { on.activeSelf, off.activeSelf });
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void LoginWindowOpensOnceWhenLoggedOut(bool loggedIn, int windows)
    {
        WindowsTests.Open();
        if (loggedIn) LogIn();
        new GameObject("A").AddComponent<ShowWindowIfNotLogined>();
        new GameObject("B").AddComponent<ShowWindowIfNotLogined>();
        EngineHost.RunFrames(1);
        Assert.Equal(windows, Windows.GetCountCreated());
    }

    [Fact]
    public void LoginWindowFollowsChosenNetworkAndHidesOnLogin()
    {
        WindowsTests.Open();
        var w = Windows.Show(WindowType.SocialNetworkLogin);
        EngineHost.RunFrames(1);
        var sw = w.GetComponent<SwitchSocialButtons>();
        // The login window starts with the VK buttons.
        Assert.True(sw.vkRoot.activeSelf && !sw.fbRoot.activeSelf);
        LoginButton(SocialNetworkEnum.FB).SendMessage("OnClick");
        EngineHost.RunSeconds(1.2f);
        // Choosing FB and logging in closes the window within 1.2 seconds.
        Assert.False(w);
        sw = Windows.Show(WindowType.SocialNetworkLogin).GetComponent<SwitchSocialButtons>();
        EngineHost.RunFrames(1);
        // Reopened, it shows the FB buttons, and since the user is already logged in it closes
        // again by 1.1 seconds without any click.
        Assert.True(sw.fbRoot.activeSelf && !sw.vkRoot.activeSelf);
        EngineHost.RunSeconds(1.1f);
        Assert.False(sw);
    }

    [Fact]
    public void PlayerViewShowsMyNameAndPictureAfterLogin()
    {
        var g = Inactive("Me");
        var v = g.AddComponent<UISocialPlayerView>();
        v.myTexture = Child(g, "Picture").AddComponent<RawImage>();
        v.backGround = Child(g, "Background").AddComponent<Image>();
        v.label = Child(g, "Name").AddComponent<Text>();
        g.SetActive(true);
        EngineHost.RunFrames(1);
        // Picture, name and background stay disabled until a login.
        Assert.False(v.myTexture.enabled || v.label.enabled || v.backGround.enabled);
        SocialNetworkManager.ChooseSocialNetwork(SocialNetworkEnum.FB);
        LogIn();
        Assert.True(v.myTexture.enabled && v.label.enabled && v.backGround.enabled);
        Assert.Equal("John Smith", v.label.text);
        // The texture name holds the picture URL of the logged-in player.
        Assert.Equal("https://example.com/fb/101.jpg", v.myTexture.texture.name);
    }

    [Fact]
    public void TopsListAllPlayersThenFriendsWithMyRowColoured()
    {
        LogIn();
        WindowsTests.Open();
        var t = Windows.Show(WindowType.TopsWindow).GetComponent<TopScrollManager>();
        EngineHost.RunFrames(1);
        // The tops window first puts up the Loading window.
        Assert.Equal(WindowType.Loading, Windows.GetLastWindow().GetWindowType());
        EngineHost.RunSeconds(1.2f);
        // Rows are sorted by score from high to low and numbered from 1; the Loading window is
        // gone again, leaving one window counted.
        Assert.Equal(new[] { "1 Elena Popova 950 6.jpg", "2 Anna Smirnova 510 2.jpg", "3 Ivan Petrov 420 1.jpg",
            "4 Dmitry Volkov 300 7.jpg", "5 Oleg Ivanov 180 3.jpg" }, Rows(t));
        Assert.Equal(1, Windows.GetCountCreated());
        // The logged-in player's row, third here, gets meColor on both name and place, and other
        // rows do not.
        Assert.Equal(new[] { t.meColor, t.meColor }, new[] { NameColor(t, 2), t.scrollview.currentItems[2].GetComponent<SocialPlayerScrollItem>().placeLabel.color });
        Assert.NotEqual(t.meColor, NameColor(t, 0));
        t.toggle.isOn = true;
        EngineHost.RunSeconds(1.2f);
        // Switching to friends narrows the list to three rows, renumbered, with the player's row
        // now second.
        Assert.Equal(new[] { "1 Anna Smirnova 510 2.jpg", "2 Ivan Petrov 420 1.jpg", "3 Oleg Ivanov 180 3.jpg" }, Rows(t));
        Assert.Equal(t.meColor, NameColor(t, 1));
        Assert.Equal(1, Windows.GetCountCreated());
    }

    [Fact]
    public void TopsLoggedOutHideAndOpenErrorWindow()
    {
        WindowsTests.Open();
        var w = Windows.Show(WindowType.TopsWindow);
        EngineHost.RunSeconds(1.2f);
        // Logged out, the tops window closes itself and an Ok window opens whose title is the
        // Russian error text.
        Assert.False(w);
        Assert.Equal(WindowType.Ok, Windows.GetLastWindow().GetWindowType());
        Assert.Equal("Ошибка", WindowsTests.Labels(Windows.GetLastWindow())[0]);
    }

    [Fact]
    public void TopsServerErrorOpensErrorWindow()
    {
        // Points the data file at a missing path so loading the tops fails; the finally block
        // clears it so later tests load normally.
        Environment.SetEnvironmentVariable("PARSE_DATA_FILE", "/nonexistent/ParseData.json");
        try
        {
            LogIn();
            WindowsTests.Open();
            Windows.Show(WindowType.TopsWindow);
            EngineHost.RunSeconds(1.2f);
            // Two windows: the tops window and the error window over it.
            Assert.Equal(2, Windows.GetCountCreated());
            Assert.Equal("Error", WindowsTests.Labels(Windows.GetLastWindow())[0]);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PARSE_DATA_FILE", null);
        }
    }

    [Fact]
    public void InviteWindowListsFriendsNotInGameAndInvitesOne()
    {
        LogIn();
        WindowsTests.Open();
        var m = Windows.Show(WindowType.InviteUsers).GetComponent<InviteScrollManager>();
        EngineHost.RunFrames(2);
        var items = m.scrollview.currentItems.Select(g => g.GetComponent<SocialPlayerInviteItem>()).ToList();
        // Only the two friends not yet in the game are listed.
        Assert.Equal(new[] { "Maria Sokolova https://example.com/vk/4.jpg", "Pavel Kuznetsov https://example.com/vk/5.jpg" },
            items.Select(i => i.PlayerNameLabel.text + " " + i.playersIcon.texture.name));
        items[0].inviteButton.SendMessage("OnClick");
        EngineHost.RunFrames(1);
        // Inviting hides only that row's invite button.
        Assert.Equal(new[] { false, true }, items.Select(i => i.inviteButton.gameObject.activeSelf));
    }

    [Fact]
    public void InviteWindowLoggedOutOpensErrorWindow()
    {
        WindowsTests.Open();
        Windows.Show(WindowType.InviteUsers);
        EngineHost.RunSeconds(1.2f);
        Assert.Equal("Error", WindowsTests.Labels(Windows.GetLastWindow())[0]);
    }

    [Fact]
    public void VkUserReadFromJson()
    {
        var p = VKSocialPlayer.DeserializeJson(new Dictionary<string, object>
            { { "id", 42L }, { "first_name", "Ivan" }, { "last_name", "Petrov" }, { "photo_100", "https://example.com/42.jpg" } });
        // The numeric id 42 becomes "vk42", and photo_100 is used as the texture URL.
        Assert.Equal(new[] { "vk42", "Ivan", "Petrov", "https://example.com/42.jpg" }, new[] { p.Id, p.name, p.surname, p.textureUrl });
    }
}
