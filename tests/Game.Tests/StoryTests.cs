/*
 * Drives the running game through its story screens and checks what the player sees. Each test
 * starts a fresh process, taps through the story menus and asserts on labels, sprites, textures
 * and which objects exist. The Menu helper must come before Items, because it waits until menu
 * items exist and any download dialog is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Story;

public class StoryTests : IClassFixture<ServerFixture> {
	/// <summary>
	/// Collects StoryMenuItem components anywhere under the named grid, in hierarchy order, so
	/// tests can compare the listed chapters in sequence.
	/// </summary>
	static StoryMenuItem[] Items(string grid) {
		return Play.Find(grid).GetComponentsInChildren<StoryMenuItem>().ToArray();
	}

	/// <summary>
	/// Waits until either a main or a side item clone exists, lets 0.1 s pass, and then waits until
	/// no download dialog remains.
	/// </summary>
	static void Menu(string button) {
		Play.Tap(button);
		Net.Until(() => Play.Find("StoryMenuItem(Clone)") || Play.Find("SideStoryMenuItem(Clone)"));
		Play.Frames(0.1f);
		Net.Until(() => !Play.Find("Downloading Dialog(Clone)"));   // the chapters' sounds and pictures
	}

	[Fact]
	public void AChapterPlaysToTheEndAndTheMenuComesBack() {
		Play.NewProcess();
		Play.Start("Home");
		Play.Tap("Story Button");
		Assert.True(Play.Find("StoryTop"));
		Menu("MainStoryButton");
		// Single fails the test unless exactly one item is listed.
		var item = Items("StoryHome").Single();   // level 1: the first chapter only
		Assert.True(Play.Find("New"));
		Host.Tap(item.gameObject);
		Play.Frames(0.5f);
		Assert.Null(GameObject.Find("Screen Menu/Buttons"));
		Assert.Equal("Hero", Play.Find("Name").GetComponent<UILabel>().text);
		Host.PressKey(KeyCode.Escape);   // back does nothing while a story plays
		Play.Frames(2);
		Assert.Equal("Chapter 1, line 1.", Play.Find("Text").GetComponent<UILabel>().text);
		Assert.Equal("bg_room", Play.Find("Background").GetComponent<UITexture>().mainTexture.name);   // from the Char bundle
		Play.Tap("StoryPlayer");
		Play.Frames(1.5f);
		Assert.Equal("Girl", Play.Find("Name").GetComponent<UILabel>().text);
		Play.Tap("StoryPlayer");   // the whole text, then on
		// Checked with no frames in between, so this tap takes effect at once.
		Assert.Equal("Chapter 1, line 2.", Play.Find("Text").GetComponent<UILabel>().text);
		Assert.Null(Play.Find("centerChar").GetComponent<UITexture>().mainTexture);   // "delete"
		Play.Tap("StoryPlayer");
		Play.Frames(1.5f);
		// After the last line the player closes, the New mark is gone and the screen buttons
		// return.
		Assert.Null(Play.Find("StoryPlayer"));
		Assert.True(Play.Find("StoryHome"));
		Assert.Null(Play.Find("New"));
		Assert.True(GameObject.Find("Screen Menu/Buttons"));
		Host.PressKey(KeyCode.Escape);
		Play.Frames(0.2f);
		Assert.Null(Play.Find("Story"));
		Play.NoException();
	}

	[Fact]
	public void AShakeRaisesFinishedOnceWhenItEnds() {
		Play.NewProcess();
		Play.Start("Home");
		Play.Tap("Story Button");
		Menu("MainStoryButton");
		Host.Tap(Items("StoryHome").Single().gameObject);
		Play.Frames(0.5f);
		var effect = Play.Find("StoryPlayer").GetComponent<StoryEffect>();
		var finished = 0;
		// Counts each Finished event so the test can tell one raise from two.
		effect.Finished += delegate { finished++; };
		effect.Play("shake_front_back");
		Play.Frames(0.25f);
		effect.Play("shake_front_back");   // again mid-shake: the first is cut short
		Assert.Equal(0, finished);
		Play.Frames(1);
		// Two overlapping shakes end with one event and no TweenScale left on the player.
		Assert.Equal(1, finished);
		Assert.Empty(effect.GetComponents(typeof(TweenScale)));
		Play.NoException();
	}

	[Fact]
	public void TheMenusFollowTheLevelAndTheDefeats() {
		Play.NewProcess();
		Play.Start("Story");
		Models.Get<HeroModel>().level = 9;
		Play.Tap("SideStoryButton");   // locked: no side stories yet
		Assert.True(Play.Find("StoryTop"));
		Assert.Equal("btn_chara_storyselect_locked", Play.Find("SideStoryButton").GetComponent<UISprite>().spriteName);
		Linker.Get<Enemies>().AddDefeatCount(Resources.Load<EnemyMetadata>("Metadatas/Enemies/Aki"));
		Menu("MainStoryButton");
		var names = Items("StoryHome").Select(i => i.Story._Name);
		Assert.Equal(new[] { "Story1", "Story2", "Story3", "Story4", "Story5", "Story6", "Story7", "Story8", "Story11" }, names);

		Play.Tap("Story Button");   // a defeat unlocked the side stories
		Menu("SideStoryButton");
		var sprites = Items("StorySideStory").Select(i => i.transform.Find("Background").GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { "thumb_aki", "btn_chara_locked", "btn_chara_locked", "btn_chara_locked" }, sprites);
		Play.Tap("Button");
		Assert.Equal("2回", Play.Find("Count").GetComponent<UILabel>().text);   // Aki's chapter 1 needs two
		Play.Tap("SideStoryTag(Clone)");
		Play.Frames(1);
		// A second after tapping the tag, still no story player.
		Assert.Null(Play.Find("StoryPlayer"));
		Play.NoException();
	}
}
