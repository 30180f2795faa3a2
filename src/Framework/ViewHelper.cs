using UnityEngine;

/// <summary>
/// Speeds and distances are written in UI pixels; scaleRate turns them into world units, the
/// scale of the UI root ("UIRoot").
/// </summary>
public static class ViewHelper {
	public static float scaleRate {
		get { return GameObject.Find("UIRoot").transform.localScale.x; }
	}
}
