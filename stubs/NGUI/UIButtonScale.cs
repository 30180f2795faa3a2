// Stand-in for NGUI's UIButtonScale (NGUI not rebuilt): scales a button while it is pressed. The code
// only finds and removes it, so it holds nothing.
using UnityEngine;

public class UIButtonScale : MonoBehaviour {
}
