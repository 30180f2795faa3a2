using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Settings the game asks of its web server. AdSettingRequest asks adSettingURL whether ads may
/// run (the answer "1" says yes, as RemoteAdVisibleChecker reads it) and raises onRequested.
/// </summary>
public class WebSetting : MonoBehaviour {

    public enum type {
        ad,
    }

    public class RequestedEventArgs : EventArgs {
        public WebSetting.type type;
        public bool active;
    }

    [SerializeField]
    private string adSettingURL = "http://adcontrol.example/adsetting.php";

    public event EventHandler<RequestedEventArgs> onRequested = (a, b) => { };

    public void AdSettingRequest() {
        StartCoroutine(AdSettingRequestCoroutine());
    }

    IEnumerator AdSettingRequestCoroutine() {
        var www = new WWW(adSettingURL);

        while (!www.isDone) {
            yield return null;
        }

        var args = new RequestedEventArgs();
        args.type = type.ad;
        // Any error gives false.
        args.active = string.IsNullOrEmpty(www.error) && www.text == "1";
        www.Dispose();
        onRequested(this, args);
    }
}
