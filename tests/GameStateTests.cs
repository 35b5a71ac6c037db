/*
 * Checks game state that lives across frames, scenes and sessions: the music singleton and sound
 * toggle, remote config and how often it is fetched, scene and level loading, and saving. SaveData
 * and SaveComponent carry one field of each saveable kind on the two saveable base classes. Filled
 * gives them equal sample values, the round-trip test saves, loads and compares them with Same,
 * and SaveInner.loads counts how many objects each load rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using ObreDor;
using ObreDor.MiniJSON;
using RoadCrossing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public enum SaveKind { A, B, C }

/// <summary>
/// A nested serializable whose static loads counts every Load call made on SaveInner, SaveData and
/// SaveComponent alike.
/// </summary>
public class SaveInner : SerializableClass
{
    public int n;
    public string s;
    public static int loads;
    public override void Load(Dictionary<string, object> data) { loads++; base.Load(data); }
}

/// <summary>
/// The plain saveable class with one public field of each kind; its Load bumps the same shared
/// counter.
/// </summary>
public class SaveData : SaveableClass
{
    public string s; public int i; public bool b; public float f; public SaveKind k;
    public int[] ia; public string[] sa; public bool[] ba; public float[] fa;
    public List<int> il; public List<string> sl; public List<bool> bl; public List<float> fl;
    public Vector3 v; public Quaternion q; public ObscuredInt oi; public ObscuredFloat of; public ObscuredBool ob;
    public DateTime d; public SaveInner n; public SaveInner[] na; public List<SaveInner> nl;
    public override void Load(Dictionary<string, object> data) { SaveInner.loads++; base.Load(data); }
}

/// <summary>
/// Same fields as SaveData on the component base class. Filled copies values across by field name,
/// so the two field lists must keep matching names.
/// </summary>
public class SaveComponent : SaveableMonobehaviour
{
    public string s; public int i; public bool b; public float f; public SaveKind k;
    public int[] ia; public string[] sa; public bool[] ba; public float[] fa;
    public List<int> il; public List<string> sl; public List<bool> bl; public List<float> fl;
    public Vector3 v; public Quaternion q; public ObscuredInt oi; public ObscuredFloat of; public ObscuredBool ob;
    public DateTime d; public SaveInner n; public SaveInner[] na; public List<SaveInner> nl;
    public override void Load(Dictionary<string, object> data) { SaveInner.loads++; base.Load(data); }
}

public class GameStateTests : GameTest
{
    /// <summary>
    /// PlayerPrefs key holding the time of the last config fetch.
    /// </summary>
    const string Update = "parse_config_last_update";

    static IngameMusic Music()
    {
        var go = new GameObject("Music");
        var m = go.AddComponent<IngameMusic>();
        m.source = go.AddComponent<AudioSource>();
        return m;
    }

    [Fact]
    public void MusicKeepsOneInstance()
    {
        var a = Music();
        var b = Music().gameObject;
        EngineHost.RunFrames(1);
        Assert.Same(a, IngameMusic.instance);
        // The first copy stays as the instance; the second copy's object is destroyed, so it tests
        // false.
        Assert.True(a.gameObject && !b);
    }

    [Fact]
    public void ToggleSoundMutesAndRestoresSavedVolume()
    {
        var m = Music();
        PlayerPrefs.SetFloat("SoundVolume", 0);
        var t = new GameObject("Toggle");
        var img = t.AddComponent<Image>();
        t.AddComponent<RCGToggleSound>();
        // Checks together the source volume, the saved volume (-1 if the key is missing), the icon
        // alpha and whether music plays.
        Action<float, float, bool> state = (v, a, on) =>
        {
            Assert.Equal(v, m.source.volume);
            Assert.Equal(v, PlayerPrefs.GetFloat("SoundVolume", -1));
            Assert.Equal(a, img.color.a);
            Assert.Equal(on, m.source.isPlaying);
        };
        EngineHost.RunFrames(1);
        // A saved volume of 0 starts muted: half-transparent icon and nothing playing.
        state(0, 0.5f, false);
        t.SendMessage("ToggleSound");
        // Unmuting sets 0.1, not the 0 that was saved, and saves that value.
        state(0.1f, 1, true);
        t.SendMessage("ToggleSound");
        state(0, 0.5f, false);
    }

    [Fact]
    public void SoundPlaysOnStart()
    {
        // The sound player finds its AudioSource on the object tagged GameController; PlayOneShot
        // logs the clip name, so exactly one such line means one play.
        new GameObject("Source") { tag = "GameController" }.AddComponent<AudioSource>();
        new GameObject("Sound").AddComponent<RCGPlaySound>().audioList = new[] { new AudioClip { name = "hop" } };
        EngineHost.RunFrames(2);
        Assert.Single(EngineHost.Log, l => l.Contains("PlayOneShot: hop"));
    }

    [Theory]
    [InlineData(-1, true)]
    [InlineData(1, false)]
    [InlineData(13, true)]
    [InlineData(-1, false, "missing.json")]
    public void ConfigFetchedAtMostEveryTwelveHours(int hoursAgo, bool fetched, string data = null)
    {
        // -1 stores an empty time, as if never fetched; otherwise it stores the time that many
        // hours back.
        var stored = hoursAgo < 0 ? "" : DateTime.Now.AddHours(-hoursAgo).ToString();
        PlayerPrefs.SetString(Update, stored);
        // A data file that does not exist makes the fetch fail, so the stored time must stay as it
        // was.
        Environment.SetEnvironmentVariable("PARSE_DATA_FILE", data);
        new GameObject("Config").AddComponent<LaikaConfig>();
        EngineHost.RunFrames(2);
        // Cleared again so that later tests read the default data.
        Environment.SetEnvironmentVariable("PARSE_DATA_FILE", null);
        // A changed stored time shows that a fetch happened: 1 hour ago is inside the twelve-hour
        // window, and 13 hours is past it.
        Assert.Equal(fetched, PlayerPrefs.GetString(Update) != stored);
    }

    [Fact]
    public void ConfigListsReadBack()
    {
        new GameObject("Config").AddComponent<LaikaConfig>();
        EngineHost.RunFrames(2);
        Assert.Equal(new[] { "START100", "RACER2016" }, LaikaConfig.GetStringList("promocodes"));
        Assert.Equal(new[] { "120001", "120002" }, LaikaConfig.GetVKSubscriptionGroups());
        Assert.Equal(new[] { "110001" }, LaikaConfig.GetVKCheatersGroup());
        Assert.Equal(2, LaikaConfig.GetPromocodes().Count);
        // An unknown key gives an empty list rather than null.
        Assert.Empty(LaikaConfig.GetStringList("missing"));
    }

    [Fact]
    public void LoadingSceneLeadsToTargetAfterTime()
    {
        EngineHost.RegisterScene("Loading", () => new GameObject("L").AddComponent<Loading>().time = 2);
        EngineHost.RegisterScene("Game", () => new GameObject("G"));
        var start = Inactive("Start");
        start.AddComponent<LoadingStartScene>().loadingScene = "Game";
        // Kept across loads, so Start survives both scene changes while Old is destroyed by the
        // first.
        start.AddComponent<dontDestroyOnLoad>();
        start.SetActive(true);
        var old = new GameObject("Old");
        Loading.LoadLast();
        EngineHost.RunFrames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.True(start && !old);
        // Loading waits its two seconds: at 1.9 s it still shows, and 0.2 s more moves on to the
        // target scene.
        EngineHost.RunSeconds(1.9f);
        Assert.Equal("Loading", Application.loadedLevelName);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(start);
    }

    [Fact]
    public void LevelLoadsRestartsAndOpensURL()
    {
        var l = new GameObject("Menu").AddComponent<RCGLoadLevel>();
        int built = 0;
        // Each build of Level counts itself and puts a fresh RCGLoadLevel in l, so after the
        // restart l is the second one and first has gone with the old scene.
        EngineHost.RegisterScene("Level", () => { built++; l = new GameObject("L").AddComponent<RCGLoadLevel>(); });
        l.LoadLevel("Level");
        EngineHost.RunFrames(1);
        var first = l;
        l.RestartLevel();
        EngineHost.RunFrames(1);
        Assert.Equal(2, built);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.True(l && !first);
        l.LoadURL("https://example.com/more");
        Assert.True(Logged("OpenURL: https://example.com/more"));
    }

    /// <summary>
    /// Copies SaveData sample values, one per field kind and including a null array entry, into any
    /// object with fields of the same names. A name missing on T makes GetField return null and the
    /// SetValue call throw.
    /// </summary>
    static T Filled<T>(T o)
    {
        var a = new SaveData
        {
            s = "x", i = -3, b = true, f = 2.5f, k = SaveKind.C,
            ia = new[] { 1, 2 }, sa = new[] { "a", "b" }, ba = new[] { true, false }, fa = new[] { 0.5f, 3 },
            il = new List<int> { 4 }, sl = new List<string> { "c" }, bl = new List<bool> { true }, fl = new List<float> { 1.25f, 2 },
            v = new Vector3(1, 2.5f, -3), q = new Quaternion(0.1f, 0.2f, 0.3f, 0.9f), oi = 7, of = 0.75f, ob = true,
            d = new DateTime(2020, 5, 6, 7, 8, 9), n = new SaveInner { n = 9, s = "in" },
            na = new[] { new SaveInner { n = 1 }, null }, nl = new List<SaveInner> { new SaveInner { s = "l" } }
        };
        foreach (var f in typeof(SaveData).GetFields()) typeof(T).GetField(f.Name).SetValue(o, f.GetValue(a));
        return o;
    }

    // Every public field equal, lists item by item, serializables field by field.
    static void Same(object a, object b)
    {
        foreach (var f in a.GetType().GetFields())
        {
            object x = f.GetValue(a), y = f.GetValue(b);
            // Nested serializables are walked field by field rather than compared with Equals.
            if (x is ISerializable) Same(x, y);
            else if (x is IList l)
            {
                var m = (IList)y;
                Assert.Equal(l.Count, m.Count);
                // A null entry, such as the second item of na, is not ISerializable, so it must
                // come back as null.
                for (int i = 0; i < l.Count; i++)
                    if (l[i] is ISerializable) Same(l[i], m[i]);
                    else Assert.Equal(l[i], m[i]);
            }
            else Assert.Equal(x, y);
        }
    }

    [Fact]
    public void EveryFieldKindRoundTrips()
    {
        var go = new GameObject("Save");
        var pairs = new ISaveable[][]
        {
            new ISaveable[] { Filled(new SaveData()), new SaveData(), new SaveData() },
            new ISaveable[] { Filled(go.AddComponent<SaveComponent>()), go.AddComponent<SaveComponent>(), go.AddComponent<SaveComponent>() }
        };
        foreach (var p in pairs)
        {
            // Save gives a dictionary that Load must turn back into equal fields.
            p[1].Load(p[0].Save());
            Same(p[0], p[1]);
            p[0].SaveLocal();
            // Reset so the count covers only the local load.
            SaveInner.loads = 0;
            p[2].LoadFromLocal();
            Same(p[0], p[2]);
            // Four loads: the object itself, n, the one non-null entry of na, and the one entry of
            // nl; the null entry builds nothing.
            Assert.Equal(4, SaveInner.loads);
        }
        // A null array field leaves no key in the saved dictionary.
        Assert.DoesNotContain("na", new SaveData().Save().Keys);
    }

    [Fact]
    public void MarkAsChangedRaisesFlagAndSaves()
    {
        foreach (ISaveable s in new ISaveable[] { Filled(new SaveData()), Filled(new GameObject("Save").AddComponent<SaveComponent>()) })
        {
            // Lowered first so the assertion shows that this call raised the flag.
            DataModel.dataModelChanged = false;
            s.MarkAsChanged();
            Assert.True(DataModel.dataModelChanged);
            // The string stored under keyToSave is exactly the JSON of Save().
            Assert.Equal(Json.Serialize(s.Save()), PlayerPrefs.GetString(s.keyToSave));
        }
    }
}
