// Stand-in for NGUI's UILabel (NGUI not rebuilt): a widget showing a text.
using UnityEngine;

public class UILabel : UIWidget {
    [SerializeField] string mText = "";

    public string text {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
