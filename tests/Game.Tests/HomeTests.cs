/*
 * Starts on Home and checks its first state, the rewards of a tap that blows an enemy away, the
 * stage a level maps to, and four conditions under which a tap on an enemy does nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests {
	static EnemyManager Field() {
		return Object.FindObjectOfType<EnemyManager>();
	}

	// An enemy standing inside the field (the wind reaches it).
	static Enemy IdleEnemy() {
		// Waits up to 100 rounds of three frames for an enemy in Idle or Walk.
		for (var i = 0; i < 100 && !Field().enemies.Exists(e => e.state == "Idle" || e.state == "Walk"); i++) Play.Frames(0.1f);
		return Field().enemies.Find(e => e.state == "Idle" || e.state == "Walk");
	}

	[Fact]
	public void HomeShowsLevelOneTheHeroAndEnemiesThatWalkedIn() {
		Play.NewProcess();
		Play.Start("Home");
		Play.Frames(5f);
		Assert.Equal("label_lv_1", Play.Find("Back").GetComponent<UISprite>().spriteName);
		Assert.Equal("0/10", Play.Find("Exp Label").GetComponent<UILabel>().text);
		Assert.NotNull(Play.Find("Garden Field(Clone)"));
		Assert.Equal("Idle", Object.FindObjectOfType<HeroManager>().hero.stateManager.currentStateName);
		Assert.Contains(Field().enemies, e => e.state == "Idle" || e.state == "Walk");
		Play.NoException();
	}

	[Fact]
	public void TapBlowsAnEnemyAwayForExpAndADefeat() {
		Play.NewProcess();
		Play.Start("Home");
		var enemy = IdleEnemy();
		var enemies = Object.FindObjectOfType<Enemies>();
		var adCount = AdvertisementControl.AdCounter;

		Host.Tap(enemy.sprite.gameObject);
		Play.Frames(2.5f);
		// A first defeat can open the discovery dialog; it is closed so the rest can finish.
		if (Play.Find("Discover New Enemy Dialog")) Play.Tap("Close");
		Play.Frames(2.5f);

		Assert.Equal(1, LevelUpManager.levelTotalExp);
		Assert.Equal("1/10", Play.Find("Exp Label").GetComponent<UILabel>().text);
		Assert.Equal(1, enemies.GetDefeatCount(enemy.metadata));
		Assert.Equal(1, LevelUpManager.heroModel.totalKillEnemyCount);
		Assert.Equal(adCount + 1, AdvertisementControl.AdCounter);
		// A destroyed Unity object compares equal to null, while its C# fields such as cache can
		// still be read.
		Assert.True(enemy == null);
		Assert.DoesNotContain(enemy, Field().enemies);
		Assert.DoesNotContain(enemy.cache, enemies.ReadEnemyCaches());
		Play.NoException();
	}

	/// <summary>
	/// Level 8 gives stage 8 and level 10 gives stage 2; both the saved StageNumber and the loaded
	/// field's order are checked.
	/// </summary>
	[Theory]
	[InlineData(8, 8)]
	[InlineData(10, 2)]
	public void StageFollowsTheLevel(int level, int stage) {
		Play.NewProcess();
		Models.Get<HeroModel>().level = level;
		Play.Start("Home");
		Assert.Equal(stage, PlayerPrefs.GetInt("StageNumber"));
		Assert.Equal(stage, Object.FindObjectOfType<HomeFieldManager>().metadata.order);
		Play.NoException();
	}

	[Theory]
	[InlineData("dialog")]
	[InlineData("hoihoi")]
	[InlineData("level up")]
	[InlineData("blocker")]
	public void TapIsIgnored(string reason) {
		Play.NewProcess();
		Play.Start("Home");
		var enemy = IdleEnemy();
		// Each case sets one blocker before the tap: an open dialog, a hoihoi tap, the level-up
		// touch lock or the enabled loading blocker.
		if (reason == "dialog") Object.FindObjectOfType<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
		if (reason == "hoihoi") Host.Tap(Play.Find("hoihoiButton"));
		if (reason == "level up") ExpControlCenter.cantTouch = true;
		if (reason == "blocker") Object.FindObjectOfType<LoadingBlocker>().enabled = true;

		Host.Tap(enemy.sprite.gameObject);
		Play.Frames(0.2f);
		// Neither damage nor a kill follows the tap.
		Assert.NotEqual("Damage", enemy.state);
		Assert.Equal(0, LevelUpManager.heroModel.totalKillEnemyCount);
		Play.NoException();
	}
}
