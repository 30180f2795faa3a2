// Stand-in for NGUI's UIScrollView (NGUI not rebuilt): the draggable view of a panel's content.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
    /// <summary>Back to the start of the content. Nothing is dragged headless, so the view never
    /// leaves its start and there is nothing to move back.</summary>
    public void ResetPosition() {
    }
}
