using UnityEngine;

/// <summary>
/// Blocks touches while enabled (a video ad is loading): the touch handlers check enabled.
/// </summary>
public class LoadingBlocker : MonoBehaviour {
}
