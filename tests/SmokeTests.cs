/*
 * Builds the first scene on Android with window prefabs registered, then after one second checks
 * the startup log, video availability and that the login window is on top.
 */
using ObreDor;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstSceneStartsUp()
    {
        EngineHost.Platform = RuntimePlatform.Android;
        Host.RegisterWindowPrefabs();
        Host.BuildFirstScene();
        EngineHost.RunSeconds(1);
        Assert.True(Logged("Google project"));
        Assert.True(VideoManager.CanShowVideo());
        Assert.Equal(WindowType.SocialNetworkLogin, Windows.GetLastWindow().GetWindowType());
    }
}
