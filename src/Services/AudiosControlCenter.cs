using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the background music on one AudioSource. The clips come from the BGM bundle that
/// DownLoadCenter saves in persistentDataPath; the prologue's is read from Resources/Audio/BGM.
/// </summary>
public class AudiosControlCenter : MonoBehaviour {

    const string BGM_BUNDLE_FILE = "/BGM.unity.3d";
    const string HOME_BGM_NAME = "BGM Home ";
    const string RESOURCES_BGM_PATH = "Audio/BGM/";

    public AudioSource bgmSource;

    AssetBundle _bgmBundle;
    bool _loading;
    string _requestedName;
    bool _requestedFromBundle;

    /// <summary>
    /// Loads the downloaded BGM bundle once; a missing file leaves the Resources clips in use.
    /// </summary>
    public void BgmAssetLoadStart() {
        if (_bgmBundle != null || _loading) return;
        StartCoroutine(LoadBgmAsset());
    }

    IEnumerator LoadBgmAsset() {
        _loading = true;

        var www = new WWW("file://" + Application.persistentDataPath + BGM_BUNDLE_FILE);
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            _bgmBundle = www.assetBundle;
            // ExpControlCenter downloads the music until this reads "true".
            PlayerPrefs.SetString("BGMDownLoadComplete", "true");
        } else {
            Debug.Log("BGM bundle not loaded " + www.error);
        }
        www.Dispose();
        _loading = false;

        // A request made while loading is played now, from the bundle if it came.
        if (_requestedName != null) {
            Play(_requestedName, _requestedFromBundle);
        }
    }

    /// <summary>
    /// The home music of a field: "BGM Home " + the field's order.
    /// </summary>
    public void playHomeBgm(int order) {
        Play(HOME_BGM_NAME + order, true);
    }

    public void playBgm(string name) {
        Play(name, true);
    }

    /// <summary>
    /// The prologue's music is played before anything is downloaded, so it is read from Resources.
    /// </summary>
    public void playProBgm(string name) {
        Play(name, false);
    }

    void Play(string name, bool fromBundle) {
        _requestedName = name;
        _requestedFromBundle = fromBundle;
        if (_loading) return;

        AudioClip clip = null;
        if (!fromBundle) {
            clip = Resources.Load(RESOURCES_BGM_PATH + name) as AudioClip;
        } else if (_bgmBundle != null) {
            clip = _bgmBundle.Load(name) as AudioClip;
        }
        if (clip == null) {
            Debug.LogWarning("BGM not found " + name);
            return;
        }

        // The same music already playing goes on without restarting.
        if (bgmSource.clip == clip && bgmSource.isPlaying) return;

        bgmSource.Stop();
        bgmSource.clip = clip;
        bgmSource.Play();
    }
}
