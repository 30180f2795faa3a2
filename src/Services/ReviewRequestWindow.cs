using System;
using UnityEngine;

/// <summary>
/// The review request dialog (Dialogs/Review Request Window): OK, later, never. Its buttons call
/// OnOK, OnLater and OnNever; the window reports the answer and closes itself.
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

    public void OnOK() {
        Answer(UserResponse.OK);
    }

    public void OnLater() {
        Answer(UserResponse.Later);
    }

    public void OnNever() {
        Answer(UserResponse.Never);
    }

    void Answer(UserResponse response) {
        Destroy(gameObject);
        onResponse(response);
    }
}
