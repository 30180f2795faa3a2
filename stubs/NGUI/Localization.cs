// Stand-in for NGUI's Localization (NGUI not rebuilt): the texts of the Resources text asset
// "Localization", a CSV whose header is KEY and then one column a language name (English,
// Japanese, ...). The column is the one of `language`, else of Application.systemLanguage, else
// English, else the first. An unknown key gives the key back.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {
    static string mLanguage;
    static TextAsset mAsset;
    static string mLoadedLanguage;
    static Dictionary<string, string> mTexts = new Dictionary<string, string>();

    /// <summary>The language column in use; set it to choose another.</summary>
    public static string language {
        get {
            if (!string.IsNullOrEmpty(mLanguage)) return mLanguage;
            return Application.systemLanguage.ToString();
        }
        set { mLanguage = value; }
    }

    public static string Get(string key) {
        Load();
        string text;
        if (key != null && mTexts.TryGetValue(key, out text)) return text;
        return key;
    }

    static void Load() {
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        string wanted = language;
        if (ReferenceEquals(asset, mAsset) && wanted == mLoadedLanguage) return;
        mAsset = asset;
        mLoadedLanguage = wanted;
        mTexts = new Dictionary<string, string>();
        if (asset == null) return;

        List<List<string>> rows = ReadCsv(asset.text);
        if (rows.Count == 0) return;
        List<string> header = rows[0];
        int column = header.IndexOf(wanted);
        if (column < 1) column = header.IndexOf("English");
        if (column < 1) column = 1;
        for (int i = 1; i < rows.Count; i++) {
            List<string> row = rows[i];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
            mTexts[row[0]] = column < row.Count ? row[column] : "";
        }
    }

    /// <summary>CSV rows: fields split by commas; a quoted field may hold commas, line breaks and
    /// doubled quotes.</summary>
    static List<List<string>> ReadCsv(string text) {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        bool rowHasData = false;
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (quoted) {
                if (c == '"') {
                    if (i + 1 < text.Length && text[i + 1] == '"') {
                        field.Append('"');
                        i++;
                    } else {
                        quoted = false;
                    }
                } else {
                    field.Append(c);
                }
            } else if (c == '"') {
                quoted = true;
                rowHasData = true;
            } else if (c == ',') {
                row.Add(field.ToString());
                field.Length = 0;
                rowHasData = true;
            } else if (c == '\r' || c == '\n') {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                if (rowHasData || field.Length > 0) {
                    row.Add(field.ToString());
                    rows.Add(row);
                }
                row = new List<string>();
                field.Length = 0;
                rowHasData = false;
            } else {
                field.Append(c);
                rowHasData = true;
            }
        }
        if (rowHasData || field.Length > 0) {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
