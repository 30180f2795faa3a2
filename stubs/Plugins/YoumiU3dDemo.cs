// Stand-in for the Youmi ad SDK's Unity component (video ads and an ad-points balance), which sits
// on the main camera. No network: the points balance is 0 unless a test sets `balance`, and
// ShowVideo shows no video but reports the view, the next frame, to every object that handles
// OnCloseUnityAds (bool: the view completed), by message as the SDK calls back.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class YoumiU3dDemo : MonoBehaviour {
    /// <summary>The balance the ad network holds for this user. Host-facing: only a test sets it.</summary>
    public static int balance = 0;

    /// <summary>What ShowVideo reports (true: watched to the end). Host-facing: a test may set it.</summary>
    public static bool viewCompleted = true;

    /// <summary>The points balance as last read from the ad network.</summary>
    public int Ppvolude { get; private set; }

    void Awake() {
        Ppvolude = balance;
    }

    /// <summary>Reads the points balance again.</summary>
    public void setPPVolue() {
        Ppvolude = balance;
    }

    public void ShowVideo() {
        StartCoroutine(ReportView(viewCompleted));
    }

    IEnumerator ReportView(bool completed) {
        yield return null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var receivers = new List<GameObject>();
        foreach (MonoBehaviour mb in FindObjectsOfType<MonoBehaviour>()) {
            if (mb.GetType().GetMethod("OnCloseUnityAds", flags) != null && !receivers.Contains(mb.gameObject)) {
                receivers.Add(mb.gameObject);
            }
        }
        foreach (GameObject go in receivers) {
            go.SendMessage("OnCloseUnityAds", completed, SendMessageOptions.DontRequireReceiver);
        }
    }
}
