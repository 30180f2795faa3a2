/*
 * Drives two components, Hopper and Scroll, on bare GameObjects with no screen, through frames and
 * direct calls, and checks the positions they reach, how often the finish event fires and the log
 * line at the end of the pages.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentTests {
	[Fact]
	public void HopperHopsFromWhereItStandsAndFinishesOnce() {
		Play.NewProcess();
		var hopper = new GameObject("Hopper").AddComponent<Hopper>();
		hopper.transform.position = new Vector3(2, 0, 0);
		hopper.timescale = 2f;
		var finished = 0;
		hopper.onFinish += delegate { finished++; };
		// After three frames with no hop the component is still disabled.
		Play.Frames(0.1f);
		Assert.False(hopper.enabled);

		hopper.Hop(new Vector3(12, 0, 0), 3f);
		Play.Frames(0.25f);
		var p = hopper.transform.position;
		// Eight frames at timescale 2 put it near the middle of the 2-to-12 span and close to the
		// arc's height of 3.
		Assert.InRange(p.x, 6.5f, 8f);
		Assert.InRange(p.y, 2.8f, 3f);
		Play.Frames(0.5f);
		Assert.Equal(new Vector3(12, 0, 0), hopper.transform.position);
		Assert.Equal(1, finished);
		Assert.False(hopper.enabled);

		// A handler that holds t at 0.5 keeps the object at the top of the arc to the end.
		hopper.onUpdating += (s, e) => e.t = 0.5f;
		hopper.HopBounce(new Vector3(2, 0, 0), 4f, 2, 0.5f);
		Play.Frames(1f);
		Assert.Equal(2, finished);
		// With t held at 0.5 the x is the midpoint of 12 and 2, which is 7, and y stays above the
		// ground.
		Assert.Equal(7f, hopper.transform.position.x, 3);
		Assert.True(hopper.transform.position.y > 0);
		Play.NoException();
	}

	[Fact]
	public void ScrollPagesWithinTheChildCount() {
		Play.NewProcess();
		var target = new GameObject("Pages");
		for (var i = 0; i < 4; i++) {
			new GameObject("Page" + i).transform.parent = target.transform;
		}
		var scroll = new GameObject("Scroll").AddComponent<Scroll>();
		typeof(Scroll).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scroll, target);
		Play.Frames(0.1f);

		// Four pages allow three moves, so the fourth right move stays at -975 and only logs the
		// end.
		for (var i = 0; i < 4; i++) scroll.moveRight();
		Assert.Equal(-975f, target.transform.localPosition.x);
		Assert.Contains("到头了_right", Play.log.Last());
		for (var i = 0; i < 3; i++) scroll.moveLeft();
		Assert.Equal(0f, target.transform.localPosition.x);
		scroll.moveLeft();
		Assert.Equal(0f, target.transform.localPosition.x);
		Assert.Contains("到头了_left", Play.log.Last());
		Play.NoException();
	}
}
