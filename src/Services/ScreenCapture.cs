using UnityEngine;

/// <summary>
/// The screen-capture dialog service of the home screen. HomeScreen only looks it up on exit; the
/// capture and share themselves belong to the social services left out of the build.
/// </summary>
public class ScreenCapture : MonoBehaviour {
}
