using UnityEngine;

/// <summary>
/// The menu bar under the screens. Hide and Show switch its buttons (menu) off and on; this
/// object stays active so that Linker keeps finding it.
/// </summary>
public class ScreenMenu : MonoBehaviour {

    public GameObject menu;

    public void Show() {
        menu.SetActive(true);
    }

    public void Hide() {
        menu.SetActive(false);
    }
}
