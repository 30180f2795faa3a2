/*
 * Opens chapter 2 from the Story screen against the local content server and checks the files
 * saved to the data folder, what is fetched again after a restart on the same folder, and the
 * failure dialog's Retry and Close.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiniJSON;
using UnityEngine;
using Xunit;

public class DownloadTests : IClassFixture<ServerFixture> {
	/// <summary>
	/// Waits for the failure dialog, then three frames for it to settle.
	/// </summary>
	static void Failed() {
		Net.Until(() => Play.Find("Download Failed Dialog(Clone)"));
		Play.Frames(0.1f);
	}

	static void TapChapter2() {
		Play.Tap("Story Button");
		Play.Tap("MainStoryButton");
		Net.Until(() => Play.Find("StoryMenuItem(Clone)"));
		Play.Frames(0.1f);
		// The chapter item is tapped only once any downloading dialog is gone.
		Net.Until(() => !Play.Find("Downloading Dialog(Clone)"));
		var item = Object.FindObjectsOfType<Story.StoryMenuItem>().First(i => i.Story._Name == "Story2");
		Host.Tap(item.gameObject);
		Net.Until(() => Play.Find("StoryPlayer"));
	}

	[Fact]
	public void AChapterIsFetchedOnceAndRecordedAtItsVersion() {
		Play.NewProcess();
		var data = Application.persistentDataPath;
		Play.Start("Home");
		Models.Get<HeroModel>().level = 3;
		TapChapter2();
		Assert.True(Play.Find("StoryPlayer"));
		foreach (var file in new[] { "StoryMenuAtlasCH", "BGM", "SE", "Char", "Story2" }) {
			Assert.True(File.Exists(data + "/" + file + ".unity.3d"), file);
		}
		// Exactly one successful fetch of the chapter file in the first run.
		Assert.Single(Play.log, l => l.StartsWith("RunWWW Success") && l.Contains("/main_2.unity3d"));
		var versions = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(data + "/fileVersions.json"));
		Assert.Equal("1.1", versions["main_2"]);   // the first of the two versions listed
		Assert.Null(Play.Find("Downloading Dialog(Clone)"));
		Play.NoException();

		// Same data folder in a new process: the saved files and versions are found again.
		Play.NewProcess(data);
		Play.Start("Home");
		TapChapter2();
		Assert.True(Play.Find("StoryPlayer"));
		Assert.Single(Play.log, l => l.StartsWith("RunWWW Success"));   // Versions.json only
		Assert.Contains("Already latest main_2(1.1)", Play.log);
		Play.NoException();
	}

	[Fact]
	public void AFailedDownloadOffersRetryAndClose() {
		Play.NewProcess();
		Play.Start("Story");
		var center = GameObject.FindGameObjectWithTag("StoryMenuAtlasDownload").GetComponent<DownLoadCenter>();
		// This path is not served, so each request fails.
		typeof(DownLoadCenter).GetField("serverURL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(center, "http://127.0.0.1:8765/none");
		Play.Tap("MainStoryButton");
		Failed();
		Assert.False(center.IsSucceeded);
		Assert.False(center.Finished);
		Assert.Null(GameObject.Find("Screen Menu/Buttons"));   // the screen menu stays hidden

		var failed = Play.Find("Download Failed Dialog(Clone)");
		Play.log.Clear();
		// Retry destroys the failed dialog and opens a new downloading one, which fails the same
		// way.
		Play.Tap("Retry");
		Assert.False(failed);
		Assert.True(Play.Find("Downloading Dialog(Clone)"));
		Failed();
		Assert.Contains(Play.log, l => l.StartsWith("RunWWW Failed"));

		Play.Tap("Close");
		// Close counts as finished though not succeeded, and brings the screen menu back.
		Assert.True(center.Finished);
		Assert.Null(Play.Find("Download Failed Dialog(Clone)"));
		Assert.Null(Play.Find("Downloading Dialog(Clone)"));
		Assert.True(GameObject.Find("Screen Menu/Buttons"));
		Assert.True(Play.Find("StoryTop"));   // no menu without the atlas
		Play.NoException();
	}
}
