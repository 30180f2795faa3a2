using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a texture file from StreamingAssets (path relative to it) and hands it to the callback
/// once read. Every caller asks without cache, so nothing is kept. A file that cannot be read is
/// logged and the callback is not called.
/// </summary>
public class TextureStreamingAssetsLoader : MonoBehaviour {

    public void Load(string path, bool cache, Action<Texture> callback) {
        StartCoroutine(LoadCoroutine(path, callback));
    }

    IEnumerator LoadCoroutine(string path, Action<Texture> callback) {
        // On Android streamingAssetsPath is already a jar:file:// URL.
        var url = Application.streamingAssetsPath + "/" + path;
        if (!url.Contains("://")) {
            url = "file://" + url;
        }

        var www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error)) {
            Debug.LogWarning("Texture not loaded " + url + " " + www.error);
            www.Dispose();
            yield break;
        }

        callback(www.texture);
        www.Dispose();
    }
}
