/*
 * Checks the window manager and the buttons around it: the rate link, the rate-me prompt schedule,
 * stacking order and input hand-off, timed windows, the shared loading window, the support mail
 * link and localized labels. Open must run before any Show, since it registers the prefabs and
 * creates the Windows component with their paths. Prefab edits the loaded prefab's settings, so
 * windows shown afterwards use them. Labels reads a one-button window's title and body.
 */
using System.Linq;
using ObreDor;
using ObreDor.Constants;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Rating, the rate-me prompt, windows, support mail, localized labels.
public class WindowsTests : GameTest
{
    internal static void Open()
    {
        Host.RegisterWindowPrefabs();
        // The paths are indexed by WindowType, the same table Prefab reads.
        new GameObject("Windows").AddComponent<Windows>().typesStrings = Host.WindowPaths;
    }

    internal static string[] Labels(Window w)
    {
        var c = w.GetComponent<OneButtonWindow>();
        return new[] { c.title.text, c.text.text };
    }

    static Window.Settings Prefab(WindowType t)
    {
        return Resources.Load<Window>(Host.WindowPaths[(int)t]).settings;
    }

    [Fact]
    public void RateButtonOpensGamePage()
    {
        new GameObject("Rate").AddComponent<ButtonRate>().SendMessage("OnClick");
        // The click logs an OpenURL call with the game's URL.
        Assert.True(Logged("OpenURL: " + Default.GAME_URL));
    }

    [Fact]
    public void RatePromptOpensOnDueStart()
    {
        Open();
        // No window appears until the last of SHOW_EVERY_STARTS starts, which opens the OkCancel
        // prompt.
        for (int i = 0; i < RateMeController.SHOW_EVERY_STARTS; i++)
        {
            Assert.Equal(0, Windows.GetCountCreated());
            new GameObject("Start").AddComponent<RateMeShower>();
            EngineHost.RunFrames(1);
        }
        Assert.Equal(WindowType.OkCancel, Windows.GetLastWindow().GetWindowType());
    }

    [Theory]
    [InlineData("Never")]
    [InlineData("Rate")]
    public void RatePromptStaysShutAfterAnswer(string button)
    {
        Open();
        // One start short of the count, so a single StartShow brings up the prompt.
        PlayerPrefs.SetInt(RateMeController.STARTS_KEY, RateMeController.SHOW_EVERY_STARTS - 1);
        RateMeController.StartShow();
        var w = Windows.GetLastWindow();
        w.GetComponentsInChildren<Transform>(true).First(t => t.name == button).gameObject.SendMessage("OnClick");
        w.gameObject.SendMessage("OnClick");
        EngineHost.RunSeconds(1.1f);
        Assert.False(w);
        // After either answer a full further cycle of starts opens nothing.
        for (int i = 0; i < RateMeController.SHOW_EVERY_STARTS; i++) RateMeController.StartShow();
        Assert.Equal(0, Windows.GetCountCreated());
    }

    [Fact]
    public void WindowsRiseAndGiveInputBackWhenTopIsDestroyed()
    {
        Open();
        var a = Windows.Show(WindowType.Settings);
        var click = new GameObject("Button");
        click.AddComponent<ShowWindowOnClick>().window = WindowType.OkCancel;
        click.SendMessage("OnClick");
        var b = Windows.GetLastWindow();
        Assert.Equal(WindowType.OkCancel, b.GetWindowType());
        // Each new window sorts one above the last, 21 then 22, and only the top one receives
        // input.
        Assert.Equal(new[] { 21, 22 }, new[] { a.canvas.sortingOrder, b.canvas.sortingOrder });
        Assert.False(a.raycaster.enabled);
        Assert.True(b.raycaster.enabled);
        b.Hide();
        EngineHost.RunSeconds(0.5f);
        Assert.Same(a, Windows.GetLastWindow());
        // For 0.5 seconds b is no longer last, yet a stays without input until b is destroyed by
        // 1.1 seconds.
        Assert.False(a.raycaster.enabled);
        EngineHost.RunSeconds(0.6f);
        Assert.False(b);
        Assert.True(a.raycaster.enabled);
        Prefab(WindowType.Ok).registerCameraEvents = false;
        // With registerCameraEvents off the Ok window takes order 22 and leaves a's input on.
        Assert.Equal(22, Windows.Show(WindowType.Ok).canvas.sortingOrder);
        Assert.True(a.raycaster.enabled);
        Prefab(WindowType.OkCancel).depthIsStatic = true;
        Windows.Show(WindowType.OkCancel).Hide();
        EngineHost.RunSeconds(1.1f);
        // After a depthIsStatic window is shown and hidden, the next Settings window still sorts
        // at 23, above the Ok window's 22.
        Assert.Equal(23, Windows.Show(WindowType.Settings).canvas.sortingOrder);
    }

    [Fact]
    public void TimedWindowHidesItselfAfterItsTime()
    {
        Open();
        Prefab(WindowType.Settings).type = Window.Settings.Type.Timed;
        Prefab(WindowType.Settings).time = 2;
        var w = Windows.Show(WindowType.Settings);
        EngineHost.RunSeconds(3.8f);
        // With time 2 the window still exists at 3.8 seconds and is gone by 4.2.
        Assert.True(w);
        EngineHost.RunSeconds(0.4f);
        Assert.False(w);
    }

    [Fact]
    public void LoadingWindowKeptOnceAndErrorReplacesIt()
    {
        Open();
        var l = LoadingWindow.Show();
        // Show hands back the open loading window instead of creating a second one.
        Assert.Same(l, LoadingWindow.Show());
        Assert.Equal(1, Windows.GetCountCreated());
        var e = LoadingWindow.ShowError();
        // ShowError replaces it with a one-button window carrying the default error text.
        Assert.Equal(new[] { "Error", "Something went wrong. Please try again later." }, Labels(e));
        var e2 = LoadingWindow.ShowError("Lost");
        EngineHost.RunSeconds(1.1f);
        Assert.False(l || e);
        // A second ShowError replaces the first, and by 1.1 seconds only it remains.
        Assert.Same(e2, Windows.GetLastWindow());
        Assert.Equal(1, Windows.GetCountCreated());
        Assert.Equal("Lost", Labels(e2)[1]);
        var l2 = LoadingWindow.Show();
        LoadingWindow.Hide();
        // After Hide, Show creates a new loading window.
        Assert.NotSame(l2, LoadingWindow.Show());
    }

    [Fact]
    public void SupportMailHasFilledBodyAndNoSpaces()
    {
        new GameObject("Mail").AddComponent<SendMailButton>().SendMessage("OnClick");
        var url = EngineHost.Log.Last();
        // The logged line is cut at "mailto:" to keep only the link.
        url = url.Substring(url.IndexOf("mailto:"));
        Assert.StartsWith("mailto:support@game.example?subject=Support%20request&body=UID%3A%20" + PlayerInfo.UID
            + "%2C%20version%3A%20" + CurrentBundle.version + "%2C%20device%3A%20", url);
        Assert.EndsWith(".%20Please%20describe%20your%20problem%3A", url);
        // Spaces must be encoded as %20, never as raw spaces or "+".
        Assert.DoesNotContain(" ", url);
        Assert.DoesNotContain("+", url);
    }

    [Theory]
    [InlineData(SystemLanguage.English, "ErrorTitleKey", "Error")]
    [InlineData(SystemLanguage.Russian, "ErrorTitleKey", "Ошибка")]
    [InlineData(SystemLanguage.German, "ErrorTitleKey", "Error")]
    [InlineData(SystemLanguage.Russian, "", "Ошибка")]
    [InlineData(SystemLanguage.English, "NoSuchKey", "Old")]
    public void LabelShowsKeyTextInSystemLanguage(SystemLanguage language, string key, string text)
    {
        EngineHost.SystemLanguage = language;
        var go = Inactive("Label");
        var label = go.AddComponent<Text>();
        // With an empty key the label's current text, "ErrorTitleKey", is used as the key; with
        // any other key the text starts as "Old".
        label.text = key == "" ? "ErrorTitleKey" : "Old";
        go.AddComponent<UILocalize>().key = key;
        go.SetActive(true);
        EngineHost.RunFrames(1);
        // German falls back to the English text, and an unknown key leaves "Old" unchanged.
        Assert.Equal(text, label.text);
    }
}
