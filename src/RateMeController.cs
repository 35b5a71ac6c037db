using UnityEngine;
using ObreDor;
using ObreDor.Constants;

public static class RateMeController
{
    /// <summary>
    /// The prompt's ButtonShowNever.prefsKey: set, the prompt never opens again.
    /// </summary>
    public const string SHOW_NEVER_KEY = "rateMeNever";
    public const string RATED_KEY = "rateMeRated";
    public const string STARTS_KEY = "rateMeStarts";

    /// <summary>
    /// The prompt opens on every this many starts.
    /// </summary>
    public const int SHOW_EVERY_STARTS = 3;

    public static void OpenURL()
    {
        Application.OpenURL(Default.GAME_URL);
        PlayerPrefs.SetInt(RATED_KEY, 1);
    }

    public static void StartShow()
    {
        var starts = PlayerPrefs.GetInt(STARTS_KEY, 0) + 1;
        PlayerPrefs.SetInt(STARTS_KEY, starts);

        if (PlayerPrefs.GetInt(RATED_KEY, 0) != 0 || PlayerPrefs.GetInt(SHOW_NEVER_KEY, 0) != 0) return;
        if (starts % SHOW_EVERY_STARTS == 0) Windows.Show(WindowType.OkCancel);
    }
}
