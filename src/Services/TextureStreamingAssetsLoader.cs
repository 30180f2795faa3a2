using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a texture file from StreamingAssets (path relative to it) and hands it to the callback
/// once read. With cache the texture is kept and given again at once on the next Load of that
/// path. A file that cannot be read is logged and the callback is not called.
/// </summary>
public class TextureStreamingAssetsLoader : MonoBehaviour {

    private Dictionary<string, Texture> _cache = new Dictionary<string, Texture>();

    public void Load(string path, bool cache, Action<Texture> callback) {
        Texture texture;
        if (_cache.TryGetValue(path, out texture)) {
            callback(texture);
            return;
        }
        StartCoroutine(LoadCoroutine(path, cache, callback));
    }

    IEnumerator LoadCoroutine(string path, bool cache, Action<Texture> callback) {
        // On Android streamingAssetsPath is already a jar:file:// URL.
        var url = Application.streamingAssetsPath + "/" + path;
        if (!url.Contains("://")) {
            url = "file://" + url;
        }

        var www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error)) {
            Debug.LogWarning("Texture not loaded " + url + " " + www.error);
            yield break;
        }

        Texture texture = www.texture;
        if (cache) {
            _cache[path] = texture;
        }
        callback(texture);
    }
}
