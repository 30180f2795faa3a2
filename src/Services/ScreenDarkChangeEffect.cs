using UnityEngine;

/// <summary>
/// The dark cover shown over a screen change. Hide takes the cover (effect) away; this object
/// stays active so that Linker keeps finding it.
/// </summary>
public class ScreenDarkChangeEffect : MonoBehaviour {

    public GameObject effect;

    public void Hide() {
        effect.SetActive(false);
    }
}
