using System;
using UnityEngine;

/// <summary>
/// The review request dialog (Dialogs/Review Request Window): OK, later, never. Its buttons,
/// named "OK", "Later" and "Never", carry TouchReporters that send OnSelect here; the window
/// reports the answer and closes itself.
/// </summary>
public class ReviewRequestWindow : MonoBehaviour {

    public enum UserResponse {
        OK,
        Later,
        Never,
    }

    public UILabel titleLabel,
                   bodyLabel,
                   okButtonLabel,
                   laterButtonLabel,
                   neverButtonLabel;

    public event Action<UserResponse> onResponse = (a) => { };

    public string title {
        set { titleLabel.text = value; }
    }
    public string body {
        set { bodyLabel.text = value; }
    }
    public string ok {
        set { okButtonLabel.text = value; }
    }
    public string later {
        set { laterButtonLabel.text = value; }
    }
    public string never {
        set { neverButtonLabel.text = value; }
    }

    /// <summary>
    /// The buttons are told apart by name: "OK", "Later" and "Never".
    /// </summary>
    public void OnSelect(TouchReporter.ClickArgs args) {
        var selected = args.sender.name;
        if (selected == "OK") {
            Answer(UserResponse.OK);
        } else if (selected == "Later") {
            Answer(UserResponse.Later);
        } else if (selected == "Never") {
            Answer(UserResponse.Never);
        }
    }

    void Answer(UserResponse response) {
        Destroy(gameObject);
        onResponse(response);
    }
}
