/*
 * Taps the hoihoi button 30 times, one frame apart, and checks that only the thirtieth calls an
 * enemy and empties the gauge.
 */
using UnityEngine;
using Xunit;

public class HoihoiTests {
	[Fact]
	public void ThirtyTapsCallOneEnemy() {
		Play.NewProcess();
		Play.Start("Home");
		var field = Object.FindObjectOfType<EnemyManager>();
		// A long spawn interval keeps timed spawns out of the count.
		field.intervalSpawnEnemy = 60f;
		var button = Play.Find("hoihoiButton");
		var gauge = button.GetComponentInChildren<UIProgressBar>();
		var before = field.enemies.Count;

		for (var i = 0; i < 29; i++) {
			Host.Tap(button);
			Host.Frame(1f / 30);
		}
		Assert.Equal(before, field.enemies.Count);
		Assert.InRange(gauge.value, 0.9f, 0.99f);

		Host.Tap(button);
		Play.Frames(0.5f);
		Assert.Equal(before + 1, field.enemies.Count);
		Assert.Equal(0f, gauge.value);
		Play.NoException();
	}
}
