using System.Collections;
using UnityEngine;

/// <summary>
/// Waits that run on real time, so they end while Time.timeScale is (nearly) zero.
/// </summary>
public static class RealtimeCoroutine {
	public static IEnumerator WaitForSeconds(float seconds) {
		var end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}
}
