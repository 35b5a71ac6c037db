/*
 * Drives ad, continue-screen and push start-up code frame by frame through EngineHost, then checks
 * which objects are active, what was logged and what the static VideoManager and
 * InterstitialAdsManager queries report. GameOver assembles what the continue controller reads: a
 * video manager, a game controller with an inactive game canvas and player, and an inactive canvas
 * holding revive, other and login children, with an optional three-entry friends top. Every field
 * is set while the canvas is inactive, and the canvas is switched on last. Each test starts from
 * the reset in GameTest, with the video outcome Finished unless changed.
 */
using System.Collections.Generic;
using RoadCrossing;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    GameObject canvas, revive, other, login, game, player;
    GameOverContinueController c;

    // The game-over canvas shown over a game, with video ads ready unless told otherwise.
    void GameOver(bool ready = true, bool top = false)
    {
        new GameObject("Ads").AddComponent<VideoManager>();
        // Two frames make videos ready: VideoReportsNetworkResult finds none after one frame and
        // both after two. With ready false, the canvas wakes before any video can be shown.
        if (ready) EngineHost.RunFrames(2);
        var gc = new GameObject("Game").AddComponent<RCGGameController>();
        gc.gameCanvas = (game = Inactive("GameCanvas")).transform;
        gc.playerObject = player = Inactive("Player");
        canvas = Inactive("GameOver");
        c = canvas.AddComponent<GameOverContinueController>();
        c.gameController = gc;
        c.thisCanvas = canvas.transform;
        c.reviveButton = (revive = Child(canvas, "Revive")).transform;
        c.otherButtons = (other = Child(canvas, "Other")).transform;
        c.LoginVK = (login = Child(canvas, "LoginVK")).transform;
        // Both start hidden, so any later active state must come from the controller.
        other.SetActive(false);
        login.SetActive(false);
        if (top)
        {
            c.miniTop = new SocialPlayerScrollItem[3];
            for (int i = 0; i < 3; i++)
            {
                var t = c.miniTop[i] = Inactive("Top").AddComponent<SocialPlayerScrollItem>();
                t.PlayerNameLabel = Child(t.gameObject, "Name").AddComponent<Text>();
                t.ScoreLabel = Child(t.gameObject, "Score").AddComponent<Text>();
                t.playersIcon = Child(t.gameObject, "Icon").AddComponent<RawImage>();
            }
        }
        // Switched on last, so the controller wakes with every reference already set, as in a
        // loaded scene.
        canvas.SetActive(true);
    }

    [Fact]
    public void ReviveOfferedForThreeSeconds()
    {
        GameOver();
        // 2.9 s is just inside the three-second offer and 0.2 s more passes it, so the swap to the
        // other and login buttons is checked on both sides of the limit.
        EngineHost.RunSeconds(2.9f);
        Assert.True(revive.activeSelf);
        Assert.False(other.activeSelf || login.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(revive.activeSelf);
        Assert.True(other.activeSelf && login.activeSelf);
        // Hiding and reshowing the canvas starts a fresh offer with the other buttons hidden
        // again.
        canvas.SetActive(false);
        canvas.SetActive(true);
        Assert.True(revive.activeSelf);
        Assert.False(other.activeSelf);
    }

    [Fact]
    public void NoVideoReadyShowsOtherButtonsAtOnce()
    {
        // With no video there is no revive to offer, so the other buttons show at once, and the
        // login button stays hidden even after four seconds.
        GameOver(false);
        Assert.False(revive.activeSelf);
        Assert.True(other.activeSelf);
        EngineHost.RunSeconds(4);
        Assert.True(other.activeSelf && !login.activeSelf);
        canvas.SetActive(false);
        canvas.SetActive(true);
        Assert.True(revive.activeSelf);
    }

    [Fact]
    public void FinishedVideoRevivesAtMostThreeTimes()
    {
        // Each pass revives with a finished video, which two frames later closes the canvas and
        // switches the game canvas and player on.
        GameOver();
        for (int i = 0; i < 3; i++)
        {
            canvas.SetActive(true);
            Assert.True(revive.activeSelf);
            c.Revive();
            EngineHost.RunFrames(2);
            Assert.False(canvas.activeSelf);
            Assert.True(game.activeSelf && player.activeSelf);
            // Switched off again so that the next pass proves its own revive turned them on.
            game.SetActive(false);
            player.SetActive(false);
        }
        // The fourth showing has no revive left, only the other buttons.
        canvas.SetActive(true);
        Assert.False(revive.activeSelf);
        Assert.True(other.activeSelf);
    }

    [Fact]
    public void SkippedVideoResumesCountdown()
    {
        GameOver();
        // A skipped video must not revive the player.
        Advertisement.outcome = ShowResult.Skipped;
        EngineHost.RunSeconds(2);
        c.Revive();
        EngineHost.RunSeconds(0.5f);
        Assert.True(canvas.activeSelf && revive.activeSelf);
        Assert.False(game.activeSelf || player.activeSelf);
        // Run time is now 2 + 0.5 + 0.6 = 3.1 s, past three seconds, so the offer timer kept
        // counting through the video; had it restarted at 2 s, the revive would still show here.
        EngineHost.RunSeconds(0.6f);
        Assert.False(revive.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LoggedInFillsFriendsMiniTop(bool before)
    {
        // before chooses whether the login happens ahead of the game-over screen or while it is
        // up.
        if (before) LogIn();
        GameOver(true, true);
        EngineHost.RunSeconds(3.1f);
        // After 3.1 s the revive offer is over, and the login button shows only when not logged
        // in.
        Assert.NotEqual(before, login.activeSelf);
        if (!before) LogIn();
        EngineHost.RunSeconds(0.5f);
        // Logging in while the screen is up hides the button and fills the top as well.
        Assert.False(login.activeSelf);
        var t = c.miniTop;
        Assert.True(t[0].gameObject.activeSelf && t[2].gameObject.activeSelf);
        Assert.Equal("Anna Smirnova", t[0].PlayerNameLabel.text);
        Assert.Equal("510", t[0].ScoreLabel.text);
        Assert.Equal("180", t[2].ScoreLabel.text);
        Assert.NotNull(t[1].playersIcon.texture);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "ANDROID")]
    [InlineData(RuntimePlatform.IPhonePlayer, "IOS")]
    public void InitializerHandsConfiguredKeys(RuntimePlatform p, string os)
    {
        // The platform picks which configured pair of keys reaches the video manager, ANDROID or
        // IOS.
        EngineHost.Platform = p;
        // Built inactive so that the initializer's manager fields are set before any of the three
        // components wakes.
        var go = Inactive("Ads");
        var s = go.AddComponent<SupersonicInitializer>();
        var v = s.videoManager = go.AddComponent<VideoManager>();
        s.interstitialAdsManager = go.AddComponent<InterstitialAdsManager>();
        go.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.Equal("YOUR_SUPERSONIC_" + os + "_APP_KEY", v.superSonicId);
        Assert.Equal("YOUR_UNITY_ADS_" + os + "_GAME_ID", v.unityAdsKey);
        Assert.True(Logged("Supersonic interstitial YOUR_SUPERSONIC_" + os + "_APP_KEY"));
        Assert.True(VideoManager.CanShowVideo() && InterstitialAdsManager.CanShow());
        // Pausing and resuming the application are passed on to the ad network, seen as log lines.
        EngineHost.PauseApplication(true);
        EngineHost.PauseApplication(false);
        Assert.True(Logged("Supersonic pause") && Logged("Supersonic resume"));
    }

    [Fact]
    public void VideoReportsNetworkResult()
    {
        new GameObject("Ads").AddComponent<VideoManager>();
        EngineHost.RunFrames(1);
        // One frame is not enough: neither kind of video is ready until the second.
        Assert.False(VideoManager.CanShowVideo() || VideoManager.CanShowRewardedVideo());
        EngineHost.RunFrames(1);
        Assert.True(VideoManager.CanShowVideo() && VideoManager.CanShowRewardedVideo());
        Advertisement.outcome = ShowResult.Skipped;
        var r = new List<ShowResult>();
        // Both callbacks fire one frame later, each carrying the outcome set above, Skipped.
        VideoManager.ShowVideo(r.Add);
        VideoManager.ShowRewardedVideo(r.Add);
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { ShowResult.Skipped, ShowResult.Skipped }, r);
    }

    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, "IKEY")]
    [InlineData(RuntimePlatform.Android, "AKEY")]
    public void InterstitialShowsOncePlatformKeyAvailable(RuntimePlatform p, string key)
    {
        EngineHost.Platform = p;
        var go = Inactive("Ads");
        var m = go.AddComponent<InterstitialAdsManager>();
        // Both keys are set so that the logged key shows which one the platform chose.
        m.superSonicAdsAndroid = "AKEY";
        m.superSonicAdsiOS = "IKEY";
        go.SetActive(true);
        int closed = 0;
        EngineHost.RunFrames(1);
        Assert.False(InterstitialAdsManager.CanShow());
        // Asked while not ready, the interstitial never closes, even two frames later, though by
        // then the network has started with the platform's key.
        InterstitialAdsManager.ShowInterstitial(() => closed++);
        EngineHost.RunFrames(2);
        Assert.Equal(0, closed);
        Assert.True(Logged("Supersonic interstitial " + key));
        // Once ready, the callback runs one frame later, exactly once.
        InterstitialAdsManager.ShowInterstitial(() => closed++);
        EngineHost.RunFrames(1);
        Assert.Equal(1, closed);
        UnityEngine.Object.Destroy(go);
        EngineHost.RunFrames(1);
        // After the first manager is destroyed, a new one without keys must not run the earlier
        // callbacks again, so closed stays 1.
        new GameObject("Ads again").AddComponent<InterstitialAdsManager>();
        EngineHost.RunFrames(2);
        InterstitialAdsManager.ShowInterstitial(() => { });
        EngineHost.RunFrames(1);
        Assert.Equal(1, closed);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    public void PushRegistersGoogleIdOnAndroidOnly(RuntimePlatform p, bool google)
    {
        EngineHost.Platform = p;
        new GameObject("Push").AddComponent<OneSignalInitializer>();
        // One frame registers the app id on every platform; the Google project number is logged
        // only on Android.
        EngineHost.RunFrames(1);
        Assert.True(Logged("OneSignal registered: YOUR_ONESIGNAL_APP_ID"));
        Assert.Equal(google, Logged("Google project YOUR_GOOGLE_PROJECT_NUMBER"));
    }
}
