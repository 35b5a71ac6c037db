/*
 * Provides static lookups into the current Parse remote config. When the component starts, it
 * fetches a new config only if the last successful fetch is older than the refresh interval. The
 * time of that fetch is kept in ObscuredPrefs between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using Parse;
using UnityEngine;

public class LaikaConfig : MonoBehaviour
{
    private const string LAST_UPDATE = "parse_config_last_update";
    private const string VK_CHEATERS = "cheaters_group";
    private const string VK_GROUPS = "vk_group";
    private const string PROMOCODES = "promocodes";

    private static DateTime lastFetchedDate = DateTime.MinValue;
    private TimeSpan configRefreshInterval = TimeSpan.FromHours(12);

    public static T Get<T>(string key) {
        return ParseConfig.CurrentConfig.Get<T>(key);
    }

    public static List<string> GetStringList(string key) {
        List<string> list = new List<string>();
        IList rawList = ParseConfig.CurrentConfig.Get<IList>(key);
        // When the config gives no list, callers get an empty list instead of null; each element
        // is turned into text with ToString.
        if (rawList == null) {
            return list;
        }
        foreach (object obj in rawList) {
            list.Add(obj.ToString());
        }
        return list;
    }

    public static List<string> GetVKCheatersGroup() {
        return GetStringList(VK_CHEATERS);
    }

    public static List<string> GetVKSubscriptionGroups() {
        return GetStringList(VK_GROUPS);
    }

    public static IList GetPromocodes() {
        // Unlike the string-list helpers, this returns the raw list and may return null.
        return ParseConfig.CurrentConfig.Get<IList>(PROMOCODES);
    }

    // Use this for initialization
    void Start () {
        string updateString = ObscuredPrefs.GetString(LAST_UPDATE);
        if (!string.IsNullOrEmpty(updateString)) {
            // Parses the text that the success callback below writes with DateTime.Now.ToString.
            lastFetchedDate = DateTime.Parse(updateString);
        }
        // Example: a fetch stored 5 hours ago gives 5h < 12h, so no request is made. With nothing
        // stored, MinValue makes the gap huge, so a fetch happens.
        if (DateTime.Now - lastFetchedDate < configRefreshInterval) {
            return;
        }
        Task<ParseConfig> fetchConfig = ParseConfig.GetAsync();
        fetchConfig.OnMainThread().Then(t => {
            // A faulted or canceled fetch leaves the stored time unchanged, so the next start
            // tries again.
            if (t.IsFaulted || t.IsCanceled) {
                return;
            }
            ObscuredPrefs.SetString(LAST_UPDATE, DateTime.Now.ToString());
        });
    }
}
