/*
 * Blows away girls on Home and follows the dialogs that come after: the discovery dialog for
 * locked girls, one at a time with time stopped, and the side-story offer that enough defeats
 * open, which plays a story or fails on a download. BlowAway turns standing enemies into the named
 * girls and taps them; Shown reads what a named object displays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DiscoverTests : IClassFixture<ServerFixture> {
	static EnemyMetadata Girl(string name) {
		return Resources.Load<EnemyMetadata>("Metadatas/Enemies/" + name);
	}

	// Idle enemies made into these girls, blown away together, until gone or a dialog opens.
	static void BlowAway(params string[] names) {
		var field = Object.FindObjectOfType<EnemyManager>();
		Net.Until(() => Linker.Get<AdultRemoteChecker>().Initialized);   // Damage or Stand by its answer
		// Waits up to 300 rounds of three frames for as many standing enemies as there are names.
		for (var i = 0; i < 300 && field.enemies.Count(Still) < names.Length; i++) Play.Frames(0.1f);
		var idle = field.enemies.Where(Still).Take(names.Length).ToArray();
		for (var i = 0; i < names.Length; i++) idle[i].metadata = Girl(names[i]);
		foreach (var enemy in idle) Host.Tap(enemy.sprite.gameObject);
		// A destroyed enemy compares equal to null, so this ends once all are gone or a dialog
		// sits under Dialogs.
		Net.Until(() => Play.Find("Dialogs").transform.childCount > 0 || idle.All(e => e == null));
		Play.Frames(0.1f);
	}

	static bool Still(Enemy e) {
		return e.state == "Idle" || e.state == "Walk";
	}

	static string Shown(string name) {
		var go = Play.Find(name);
		// A sprite gives its sprite name; otherwise the object must carry a label.
		return go.GetComponent<UISprite>() ? go.GetComponent<UISprite>().spriteName : go.GetComponent<UILabel>().text;
	}

	[Fact]
	public void LockedGirlsAreShownOneAfterTheOtherAndOthersSilently() {
		Play.NewProcess();
		Play.Start("Home");
		var enemies = Object.FindObjectOfType<Enemies>();
		BlowAway("Aki", "Bea", "Eri");
		var first = DebuSNSButtonModifier.currentMetadata as EnemyMetadata;
		// Which of the two comes first is not fixed, so the second is picked from the first.
		var second = Girl(first == Girl("Aki") ? "Bea" : "Aki");
		// The game is paused while the discovery dialog is open.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("label_name_" + first.grilName_English, Shown("Gril Name"));
		Assert.Equal(first == Girl("Aki") ? "アキ" : "ベア", Shown("Title"));
		Assert.StartsWith(Object.FindObjectOfType<AdultRemoteChecker>().Status ? "Damage" : "Stand", Shown("Character"));
		Play.Tap("Close");
		Net.Until(() => Play.Find("Discover New Enemy Dialog"));
		Assert.Equal("label_name_" + second.grilName_English, Shown("Gril Name"));
		Assert.Equal(second, DebuSNSButtonModifier.currentMetadata);
		Play.Tap("Close");
		Play.Frames(3f);
		Assert.Null(Play.Find("Discover New Enemy Dialog"));
		Assert.Equal(1f, Time.timeScale);
		// Eri got no dialog of her own, yet neither she nor Bea is still new.
		Assert.False(enemies.IsNew(Girl("Bea")) || enemies.IsNew(Girl("Eri")));
		Play.NoException();
	}

	[Fact]
	public void ADefeatCountOpensHerSideStoryWhichPlaysAndReturnsHome() {
		Play.NewProcess();
		Play.Start("Home");
		var enemies = Object.FindObjectOfType<Enemies>();
		enemies.Discover(Girl("Aki"));
		enemies.AddDefeatCount(Girl("Aki"));
		BlowAway("Aki");
		// Each offer is recorded in PlayerPrefs under a key that holds its own name as value.
		Assert.Equal("aki_side1", PlayerPrefs.GetString("aki_side1"));
		Assert.Equal("SideUnlock", PlayerPrefs.GetString("SideUnlock"));
		Assert.Equal("アキ", Shown("Name"));
		Play.Tap("No");
		Assert.Null(Play.Find("SideStory Confirm Dialog(Clone)"));
		BlowAway("Aki");   // recorded: not offered again
		Assert.Null(Play.Find("SideStory Confirm Dialog(Clone)"));

		enemies.AddDefeatCount(Girl("Bea"));
		BlowAway("Bea");
		// Bea was not discovered yet, so her discovery dialog comes first and the offer only after
		// its Close.
		Assert.Null(Play.Find("SideStory Confirm Dialog(Clone)"));   // not before her discovery closes
		Play.Tap("Close");
		Assert.Equal("ベア", Shown("Name"));
		Play.Tap("Play");
		Net.Until(() => Play.Find("StoryPlayer"));
		Play.Frames(0.5f);
		Assert.Equal("bea", Play.Find("Name").GetComponent<UILabel>().text);
		Assert.Null(Play.Find("SideStory Confirm Dialog(Clone)"));
		// At most six taps, 45 frames apart, page through the side story.
		for (var i = 0; i < 6 && Play.Find("StoryPlayer"); i++) { Play.Tap("StoryPlayer"); Play.Frames(1.5f); }
		Play.Frames(1f);
		Assert.True(Play.Find("Home Top"));

		enemies.AddDefeatCount(Girl("Cora"));
		enemies.AddDefeatCount(Girl("Cora"));
		BlowAway("Cora");
		Play.Tap("Close");
		var download = Play.Find("Home Top").transform.Find("DownLoad").GetComponent<DownLoadCenter>();
		// The download center now points at port 1, where nothing answers, so Play fails.
		typeof(DownLoadCenter).GetField("serverURL", (System.Reflection.BindingFlags)36).SetValue(download, "http://127.0.0.1:1/app");
		Play.Tap("Play");
		Net.Until(() => Play.Find("Download Failed Dialog(Clone)"));
		Assert.Equal("コーラ", Shown("Name"));   // a failed download leaves her offer open
		Play.NoException();
	}
}
