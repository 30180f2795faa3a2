using System;
using UnityEngine;

/// <summary>
/// Asks the player for a store review. Show opens the review request window; the answer is
/// reported by onClose. OK opens the store page (reviewURL) and shows a thank-you message.
/// neverShow and givedReward are kept in PlayerPrefs.
/// </summary>
public class Reviews : MonoBehaviour {

    public class ReviewEventArgs : EventArgs {
        public ReviewRequestWindow.UserResponse response;
        public bool giveReward;
    }

    const string WINDOW_NAME = "Review Request Window";
    const string NEVER_SHOW_KEY = "ReviewNeverShow";
    const string GIVED_REWARD_KEY = "ReviewGivedReward";

    public string reviewURL;

    public event EventHandler<ReviewEventArgs> onClose = (a, b) => { };

    public bool neverShow {
        get { return PlayerPrefs.GetInt(NEVER_SHOW_KEY) == 1; }
        set { PlayerPrefs.SetInt(NEVER_SHOW_KEY, value ? 1 : 0); }
    }

    public bool givedReward {
        get { return PlayerPrefs.GetInt(GIVED_REWARD_KEY) == 1; }
        set { PlayerPrefs.SetInt(GIVED_REWARD_KEY, value ? 1 : 0); }
    }

    /// <summary>
    /// key names the moment of the request ("levelup") and picks the window's body text.
    /// </summary>
    public void Show(string key, bool giveReward) {
        var window = Linker.Get<AppDialogs>().root.Show<ReviewRequestWindow>(WINDOW_NAME, false);
        window.title = Localization.Get("REVIEW_WINDOW_TITLE");
        window.body = Localization.Get("REVIEW_WINDOW_BODY_" + key.ToUpper()) +
            (giveReward ? "\n" + Localization.Get("REVIEW_WINDOW_REWARD") : string.Empty);
        window.ok = Localization.Get("REVIEW_WINDOW_OK");
        window.later = Localization.Get("REVIEW_WINDOW_LATER");
        window.never = Localization.Get("REVIEW_WINDOW_NEVER");

        window.onResponse += (response) => {
            if (response == ReviewRequestWindow.UserResponse.OK) {
                Application.OpenURL(reviewURL);

                var thanks = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
                thanks.title = Localization.Get("REVIEW_THANKS_TITLE");
                thanks.body = Localization.Get("REVIEW_THANKS_BODY");
                thanks.button = Localization.Get("Close");
            }

            var args = new ReviewEventArgs();
            args.response = response;
            args.giveReward = giveReward;
            onClose(this, args);
        };
    }
}
