// Stand-in for NGUI's UIPlaySound (NGUI not rebuilt): plays a sound on a touch. The code only finds
// and removes it, so it holds nothing.
using UnityEngine;

public class UIPlaySound : MonoBehaviour {
}
