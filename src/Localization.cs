using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> rows;

    /// <summary>
    /// The text of key in the system language, else in the first language; null for an unknown key.
    /// </summary>
    public static string Get(string key)
    {
        if (rows == null) Load();

        string[] row;
        if (!rows.TryGetValue(key, out row)) return null;

        var column = Array.IndexOf(languages, Application.systemLanguage.ToString());
        if (column < 1) column = 1;
        return column < row.Length ? row[column] : null;
    }

    // The text asset is tab-separated: a KEY column, then one column per language.
    static void Load()
    {
        var lines = Resources.Load<TextAsset>("Localization").text.Split('\n');
        languages = lines[0].TrimEnd('\r').Split('\t');
        rows = new Dictionary<string, string[]>();
        for (int i = 1; i < lines.Length; i++)
        {
            var row = lines[i].TrimEnd('\r').Split('\t');
            rows[row[0]] = row;
        }
    }
}
