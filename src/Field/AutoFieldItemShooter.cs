using UnityEngine;

/// <summary>
/// The home screen's automatic item thrower. HomeScreen holds a reference to it
/// (HomeScreen.autoFieldItemShooter) and calls none of it.
/// </summary>
public class AutoFieldItemShooter : MonoBehaviour {
}
