using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchStory : IClassFixture<ServerFixture> {
	readonly ITestOutputHelper o;
	public ScratchStory(ITestOutputHelper o) { this.o = o; }

	void Dump(string what) {
		o.WriteLine("=== " + what);
		foreach (var l in Play.log) o.WriteLine(l);
		Play.log.Clear();
		var labels = UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy && l.text != "").Select(l => l.name + "=" + l.text);
		o.WriteLine("labels: " + string.Join(" | ", labels));
		o.WriteLine("active: " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy && (t.name.Contains("Clone") || t.name.StartsWith("Story"))).Select(t => t.name)));
	}

	static void Real(float seconds) { for (int i = 0; i < seconds * 30; i++) { Play.Frames(1f / 30); System.Threading.Thread.Sleep(10); } }
	[Fact]
	public void Run() {
		Play.NewProcess();
		Play.Start("Story");
		Models.Get<HeroModel>().level = 3;
		var aki = Resources.Load<EnemyMetadata>("Metadatas/Enemies/Aki");
		Linker.Get<Enemies>().AddDefeatCount(aki);
		Real(1);
		Dump("story");
		Play.Tap("MainStoryButton");
		Real(2);
		Dump("main");
		var item = UnityEngine.Object.FindObjectsOfType<Story.StoryMenuItem>().First(i => i.Story._Name == "Story2");
		Host.Tap(item.gameObject);
		Real(2);
		Dump("play2");
		for (int i = 0; i < 5 && Play.Find("StoryPlayer"); i++) { Play.Tap("StoryPlayer"); Real(1.5f); Dump("tap " + i); }
		Play.Tap("Collection Button");
		Real(1);
		Dump("collection");
		Play.Tap("SideStoryButton");
		Real(1);
		Dump("side dialog");
		Play.Tap("SideStoryTag(Clone)");
		Real(2);
		Dump("tag");
		Linker.Get<Enemies>().AddDefeatCount(aki);
		Play.Tap("Story Button");
		Real(1);
		Play.Tap("SideStoryButton");
		Real(2);
		Dump("side list");
		Play.Tap("Button");
		Real(1);
		Dump("side select");
		Play.Tap("SideStoryTag(Clone)");
		Real(2);
		Dump("side tag");
		for (int i = 0; i < 5 && Play.Find("StoryPlayer"); i++) { Play.Tap("StoryPlayer"); Real(1.5f); Dump("tap " + i); }
		Host.PressKey(KeyCode.Escape);
		Real(1);
		Dump("back");
		o.WriteLine("exceptions " + Host.ExceptionCount);
	}
}
