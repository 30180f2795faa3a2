using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The hourly video dialog and its reward, the ad counter's rules on resume, the remote flag.
/// </summary>
public class AdsTests : IClassFixture<ServerFixture> {
	// A game at level 3 (stage 3) with experience in the level, on the Home screen.
	static void StartAtLevel3() {
		Play.NewProcess();
		var hero = Models.Get<HeroModel>();
		hero.level = 3;
		hero.totalExp = Constants.Level.CalcRequiredTotalExpFor(3) + 1;
		Play.Start("Home");
	}

	[Fact]
	public void VideoDialogAfterAnHourGivesEnemiesUpToTen() {
		StartAtLevel3();
		var timer = Models.Get<UnityAdsDialogControl>();
		Assert.True(DateTime.UtcNow - timer.StartTimePoint < TimeSpan.FromMinutes(1));   // set on reaching level 3
		timer.StartTimePoint = DateTime.UtcNow.AddHours(-1);
		Assert.Empty(Linker.Get<Enemies>().ReadEnemyCaches());
		Linker.Get<UnityAdsDialogOn>().CheckStart();   // as HomeScreen does when a known girl leaves
		Play.Frames(1.2f);
		Assert.NotNull(Play.Find("Video Ad Dialog(Clone)"));

		YoumiU3dDemo.viewCompleted = false;
		Host.Tap(Play.Find("Yes"));
		Assert.False(Play.Find("No").GetComponent<BoxCollider>().enabled);
		Play.Frames(0.1f);
		Assert.True(Play.Find("No").GetComponent<BoxCollider>().enabled);   // not watched: buttons again
		Assert.Equal(Color.white, Play.Find("Yes").GetComponent<UISprite>().color);

		YoumiU3dDemo.viewCompleted = true;
		Play.Tap("Yes");
		Assert.Null(Play.Find("Video Ad Dialog(Clone)"));
		Assert.Equal(10, Linker.Get<Enemies>().ReadEnemyCaches().Count());
		Assert.True(DateTime.UtcNow - timer.StartTimePoint < TimeSpan.FromMinutes(1));
		Play.NoException();
	}

	static void Resume() {
		Host.Pause(true);
		Host.Pause(false);
		Play.Frames(0.1f);
	}

	[Fact]
	public void ResumeSetsTheAdCounterBackTo20ByItsRules() {
		StartAtLevel3();
		var ads = Linker.Get<AdvertisementControl>();
		ads.getCount = 7;
		PlayerPrefs.SetString("AidCanntOn", "true");
		Resume();
		Assert.Equal(7, ads.getCount);   // AidCanntOn skips one resume
		Play.Tap("Shop Button");
		Resume();
		Assert.Equal(20, ads.getCount);   // the first counted resume resets, even in the shop
		ads.getCount = 7;
		Resume();
		Assert.Equal(7, ads.getCount);   // from stage 3 the shop's block keeps it
		Play.Tap("Back Button");
		Resume();
		Assert.Equal(20, ads.getCount);
		Play.NoException();
	}

	// The checks are asked over http; frames run while the answer comes.
	static AdultRemoteChecker WaitForRemoteFlag() {
		var adult = Linker.Get<AdultRemoteChecker>();
		for (var i = 0; i < 500 && !adult.Initialized; i++) {
			Thread.Sleep(20);
			Play.Frames(0.1f);
		}
		Assert.True(adult.Initialized);
		return adult;
	}

	[Fact]
	public void RemoteFlagIsOnWhenTheServerAnswers1() {
		Play.NewProcess();
		Play.Start("Home");
		Assert.True(WaitForRemoteFlag().Status);
		Net.Until(() => Linker.Get<ZucksAds>().isActive);   // WebSetting's own request may answer later
		Assert.True(Linker.Get<ZucksAds>().isActive);
		Play.NoException();
	}

	[Fact]
	public void RemoteFlagIsOffOnAnError() {
		Play.NewProcess();
		// As the start's --server option does: the root's checks point at a port where nothing answers.
		foreach (var mb in ((GameObject)Resources.Load("Root")).GetComponentsInChildren<MonoBehaviour>()) {
			var type = mb is RemoteAdVisibleChecker ? typeof(RemoteAdVisibleChecker) : mb.GetType();
			foreach (var name in new[] { "urlformat", "adSettingURL" }) {
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null) field.SetValue(mb, "http://127.0.0.1:1/wadctrl.php");
			}
		}
		Play.Start("Home");
		Assert.False(WaitForRemoteFlag().Status);
		Play.Frames(1f);
		Assert.False(Linker.Get<ZucksAds>().isActive);
		Play.NoException();
	}
}
