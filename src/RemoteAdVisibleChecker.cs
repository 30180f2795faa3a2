/*
 * Asks a remote endpoint whether the ad feature should be visible. Start builds the request from
 * urlformat, appName, version and type, then waits for it. Initialized turns true only after
 * Status is set, so callers should check Initialized first. OpenFallBackURL opens the configured
 * page when one is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteAdVisibleChecker : MonoBehaviour
{
    private const string defaultFallBackUrl = "http://studio.example/works.html";
    /// <summary>
    /// Placeholders 0, 1 and 2 take appName, version and type.
    /// </summary>
    [SerializeField] private string urlformat = "http://adcontrol.example/wadctrl.php?name={0}&version={1}&type={2}";

    [SerializeField]
    private string appName;
    [SerializeField]
    private string version;
    [SerializeField]
    private string type;

    [SerializeField]
    private string fallBackURL;

    public bool Status
    {
        get;
        private set;
    }

    public bool Initialized
    {
        get;
        private set;
    }

    private IEnumerator Start()
    {
        var accessurl = string.Format(urlformat, appName, version, type);

        var www = new WWW(accessurl);

        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            // Status is true only for a body of exactly 1; any error leaves it false.
            Status = www.text == "1";
        }
        else
        {
            Status = false;
        }
        www.Dispose();

        Initialized = true;
    }

    public void OpenFallBackURL()
    {
        if (!string.IsNullOrEmpty(fallBackURL))
        {
            Application.OpenURL(fallBackURL);
        }
    }

    /// <summary>
    /// Unity calls this when the component is added or reset in the editor.
    /// </summary>
    void Reset()
    {
        appName = string.Empty;
        version = "1.0";
        type = "wall";
        fallBackURL = defaultFallBackUrl;
    }
}
