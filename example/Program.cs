// The start: does the engine's part and no more. It builds the window prefabs (the engine would load them from
// the project's assets), loads the first scene with the game's start-up components and runs a few seconds of frames.
using System;
using ObreDor;
using ObreDor.Social;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    // Resources paths of the window prefabs, in WindowType order (Windows.typesStrings).
    public static readonly string[] WindowPaths = Array.ConvertAll(Enum.GetNames(typeof(WindowType)), name => "Windows/" + name);

    /// <summary>
    /// Order matters: the platform and the prefabs must be in place before LoadLevel builds the
    /// scene, whose components may read the platform or open windows as they wake.
    /// </summary>
    public static void Main()
    {
        // Where Application.platform reflects this setting, any value but IPhonePlayer makes
        // Configurator.PlatformConfiguration return the android ids.
        EngineHost.Platform = RuntimePlatform.Android;
        // Windows gets WindowPaths as its typesStrings, and these are the same paths the prefabs
        // are registered under.
        RegisterWindowPrefabs();
        EngineHost.RegisterScene("Start", BuildFirstScene);
        Application.LoadLevel("Start");
        // Work deferred to later frames (the social networks' NextFrame answers and Parse
        // continuations) only runs as frames pass, so the start-up requests can finish before the
        // results are logged.
        EngineHost.RunSeconds(3);

        Debug.Log("Ads ready: video " + VideoManager.CanShowVideo() + ", rewarded " + VideoManager.CanShowRewardedVideo() + ", interstitial " + InterstitialAdsManager.CanShow());
        Debug.Log("Config fetched: promocodes " + string.Join(", ", LaikaConfig.GetStringList("promocodes")));
        Debug.Log("Open window: " + Windows.GetLastWindow().GetWindowType());
    }

    // One prefab per window type: a Window with its canvas and raycaster, and the parts that window's scripts use.
    public static void RegisterWindowPrefabs()
    {
        // Each WindowType gets a Window with Canvas, GraphicRaycaster and HideWindowOnClick. Only
        // Ok, OkCancel, SocialNetworkLogin, TopsWindow and InviteUsers get further parts.
        foreach (WindowType type in Enum.GetValues(typeof(WindowType)))
        {
            var root = EngineHost.NewPrefab(type + "Window");
            var window = root.AddComponent<Window>();
            window.canvas = root.AddComponent<Canvas>();
            window.raycaster = root.AddComponent<GraphicRaycaster>();
            root.AddComponent<HideWindowOnClick>();
            // OneButtonWindow.Show writes both texts and the icon's texture and enabled flag, so
            // all three children must exist.
            if (type == WindowType.Ok)
            {
                var content = root.AddComponent<OneButtonWindow>();
                content.title = Child(root, "Title").AddComponent<Text>();
                content.text = Child(root, "Text").AddComponent<Text>();
                content.icon = Child(root, "Icon").AddComponent<RawImage>();
            }
            else if (type == WindowType.OkCancel)
            {
                // OkCancel is the window RateMeController.StartShow opens. The Never button gets
                // SHOW_NEVER_KEY as its prefsKey, the key StartShow reads before showing the
                // prompt.
                Child(root, "Rate").AddComponent<ButtonRate>();
                Child(root, "Never").AddComponent<ButtonShowNever>().prefsKey = RateMeController.SHOW_NEVER_KEY;
            }
            else if (type == WindowType.SocialNetworkLogin)
            {
                root.AddComponent<HideWindowIfLogined>();
                // SwitchSocialButtons gets one root per network, and each root's login button is
                // bound to that network.
                var buttons = root.AddComponent<SwitchSocialButtons>();
                buttons.vkRoot = Child(root, "VK");
                buttons.vkRoot.AddComponent<SocialNetworkLoginButton>().socialNetwork = SocialNetworkEnum.VK;
                buttons.fbRoot = Child(root, "FB");
                buttons.fbRoot.AddComponent<SocialNetworkLoginButton>().socialNetwork = SocialNetworkEnum.FB;
            }
            else if (type == WindowType.TopsWindow)
            {
                // The manager is the scroll view's delegate. TopItem is a separate prefab, not
                // registered as an asset, with the three labels and the icon that a row fills.
                var tops = root.AddComponent<TopScrollManager>();
                tops.topWindow = window;
                tops.meColor = Color.yellow;
                tops.toggle = Child(root, "Friends").AddComponent<Toggle>();
                tops.scrollview = Child(root, "Scroll").AddComponent<DynamicScrollView>();
                tops.scrollview.scrollDelegate = tops;
                tops.prefab = EngineHost.NewPrefab("TopItem").AddComponent<SocialPlayerScrollItem>();
                tops.prefab.placeLabel = Child(tops.prefab.gameObject, "Place").AddComponent<Text>();
                tops.prefab.PlayerNameLabel = Child(tops.prefab.gameObject, "Name").AddComponent<Text>();
                tops.prefab.ScoreLabel = Child(tops.prefab.gameObject, "Score").AddComponent<Text>();
                tops.prefab.playersIcon = Child(tops.prefab.gameObject, "Icon").AddComponent<RawImage>();
            }
            else if (type == WindowType.InviteUsers)
            {
                // The scroll view asks this delegate for Count and ObjectAtIndex, and each row is
                // a copy of InviteItem whose Invite child holds the invite button.
                var invites = root.AddComponent<InviteScrollManager>();
                invites.scrollview = Child(root, "Scroll").AddComponent<DynamicScrollView>();
                invites.scrollview.scrollDelegate = invites;
                invites.prefab = EngineHost.NewPrefab("InviteItem").AddComponent<SocialPlayerInviteItem>();
                invites.prefab.PlayerNameLabel = Child(invites.prefab.gameObject, "Name").AddComponent<Text>();
                invites.prefab.playersIcon = Child(invites.prefab.gameObject, "Icon").AddComponent<RawImage>();
                invites.prefab.inviteButton = Child(invites.prefab.gameObject, "Invite").AddComponent<InviteSocialFriendButton>();
            }
            // WindowPaths comes from Enum.GetNames, so indexing it by (int)type finds this type's
            // path only while the enum's values run 0, 1, 2 and so on with no gaps; Ok then goes
            // under "Windows/Ok".
            EngineHost.RegisterAsset(WindowPaths[(int)type], root);
        }
    }

    // The first scene: the start-up components, with their references set before they wake, as a scene's are.
    public static void BuildFirstScene()
    {
        var start = new GameObject("Start");
        // Kept inactive while it is filled, so no component wakes before fields such as
        // loadingScene or videoManager are assigned.
        start.SetActive(false);
        start.AddComponent<LoadingStartScene>().loadingScene = "Game";
        start.AddComponent<Windows>().typesStrings = WindowPaths;
        // SupersonicInitializer gets both ad managers from the same object; Main later asks each
        // of them whether it can show.
        var ads = start.AddComponent<SupersonicInitializer>();
        ads.videoManager = start.AddComponent<VideoManager>();
        ads.interstitialAdsManager = start.AddComponent<InterstitialAdsManager>();
        // IngameMusic plays through an AudioSource added on the same object.
        start.AddComponent<IngameMusic>().source = start.AddComponent<AudioSource>();
        start.AddComponent<LaikaConfig>();
        start.AddComponent<OneSignalInitializer>();
        start.AddComponent<RateMeShower>();
        var me = start.AddComponent<UISocialPlayerView>();
        me.myTexture = Child(start, "Picture").AddComponent<RawImage>();
        me.backGround = Child(start, "Background").AddComponent<Image>();
        me.label = Child(start, "Name").AddComponent<Text>();
        start.AddComponent<ShowWindowIfNotLogined>();
        // Activation wakes the components, now with their references set.
        start.SetActive(true);
    }

    /// <summary>
    /// Makes an empty child of parent with the given name, so each UI reference above gets its own
    /// object.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
