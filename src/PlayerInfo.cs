using System;
using UnityEngine;

public static class PlayerInfo
{
    /// <summary>
    /// A GUID made on first use and kept in PlayerPrefs.
    /// </summary>
    public static string UID
    {
        get
        {
            var uid = PlayerPrefs.GetString("PLAYER_UID", "");
            if (uid == "")
            {
                uid = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("PLAYER_UID", uid);
            }
            return uid;
        }
    }
}
