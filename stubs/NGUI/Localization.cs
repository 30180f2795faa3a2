// Stand-in for NGUI's Localization (NGUI not rebuilt): the texts of the Resources text asset
// "Localization", a CSV (no quoted fields) whose header is KEY and then one column a language name
// (English, Japanese, ...). The column is the one of Application.systemLanguage, else English.
// An unknown key gives the key back.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
    static TextAsset mAsset;
    static string mLoadedLanguage;
    static Dictionary<string, string> mTexts = new Dictionary<string, string>();

    public static string Get(string key) {
        Load();
        string text;
        if (key != null && mTexts.TryGetValue(key, out text)) return text;
        return key;
    }

    static void Load() {
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        string wanted = Application.systemLanguage.ToString();
        if (ReferenceEquals(asset, mAsset) && wanted == mLoadedLanguage) return;
        mAsset = asset;
        mLoadedLanguage = wanted;
        mTexts = new Dictionary<string, string>();
        if (asset == null) return;

        string[] lines = asset.text.Split('\n');
        string[] header = lines[0].TrimEnd('\r').Split(',');
        int column = Array.IndexOf(header, wanted);
        if (column < 1) column = Array.IndexOf(header, "English");
        for (int i = 1; i < lines.Length; i++) {
            string[] row = lines[i].TrimEnd('\r').Split(',');
            if (string.IsNullOrEmpty(row[0])) continue;
            mTexts[row[0]] = column < row.Length ? row[column] : "";
        }
    }
}
