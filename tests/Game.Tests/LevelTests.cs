/*
 * Raises the hero's level through LevelUp and follows what it sets off: the saved stage and model,
 * the popup, the hero leaving and entering, the chapter story and, at level 9, the ending with
 * Lisa that starts a new round and resets the round's flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : IClassFixture<ServerFixture> {
	static string Hero() { return Linker.Get<HeroManager>().hero.stateManager.currentStateName; }

	// Taps through the stories until that screen is on.
	static void Until(string screen) {
		Net.Until(() => Play.Find("Story"));
		Net.Until(() => { var p = Play.Find("StoryPlayer"); if (p) Host.Tap(p); Play.Frames(0.3f); return Play.Find(screen); });
	}

	static void LevelUp(int level) {
		var hero = Models.Get<HeroModel>();
		// Leaves the hero one exp short of the level; the X key's gain must then cross it, and the
		// new level is asserted.
		LevelUpManager.AddExp((int)(Constants.Level.CalcRequiredTotalExpFor(level) - hero.totalExp - 1));
		Host.PressKey(KeyCode.X);
		Play.Frames(0.5f);
		Assert.Equal(level, hero.level);
	}

	[Fact]
	public void ALevelUpPlaysTheChapterAndTheHeroWalksIntoTheNextField() {
		Play.NewProcess();
		Models.Get<HeroModel>().level = 3;
		Play.Start("Home");
		Linker.Get<Inventory>().gainExpTicket.count = 1;   // 2 exp a time: one more than the level needs
		LevelUp(4);
		// The surplus of one becomes the new level's exp.
		Assert.Equal(1L, LevelUpManager.levelTotalExp);
		Assert.Equal(4, PlayerPrefs.GetInt("StageNumber"));
		Assert.True(ExpControlCenter.cantTouch);
		Assert.Null(GameObject.Find("Screen Menu/Buttons"));
		// The model is saved only later: not yet after LevelUp's frames, but after 18 more.
		Assert.DoesNotContain("\"level\":4", PlayerPrefs.GetString("HeroModel"));
		Play.Frames(0.6f);
		Assert.Contains("\"level\":4", PlayerPrefs.GetString("HeroModel"));
		Assert.Null(Play.Find("Levelup Popup(Clone)"));
		Play.Frames(1);
		var popup = Play.Find("Levelup Popup(Clone)");
		Assert.Equal("UIRoot", popup.transform.parent.name);
		Assert.Equal("Exit", Hero());
		Assert.Equal("label_lv_4", GameObject.Find("Level/Back").GetComponent<UISprite>().spriteName);
		Assert.Equal(0f, Play.Find("Exp Bar").GetComponent<UIProgressBar>().value);
		Net.Until(() => Play.Find("Story"));
		// The popup is gone by the time the story shows, and both the BGM and the chapter 4 files
		// were fetched.
		Assert.True(popup == null && Play.log.Any(l => l.Contains("BGM.unity3d")) && Play.log.Any(l => l.Contains("main_4.unity3d")));
		Until("Home");
		Assert.Equal("Enter", Hero());
		Play.Frames(3);
		Assert.Equal("Idle", Hero());
		Play.Tap("Never");
		Assert.True(Linker.Get<Reviews>().neverShow);
		Play.NoException();
	}

	[Fact]
	public void TheRoundEndsWithLisaAndStartsAgain() {
		Play.NewProcess();
		Models.Get<HeroModel>().level = 8;
		// Both flags start true so the round's reset can be seen turning them to "false".
		PlayerPrefs.SetString("Stage5", "true");
		PlayerPrefs.SetString("GiveColonge", "true");
		Play.Start("Home");
		LevelUp(9);
		Until("EnddingStage");
		Play.Frames(2.5f);
		// Tapping Lisa on the ending stage sends a wind that discovers her and counts one defeat.
		Play.Tap("Lisa");
		Assert.True(Play.Find("Wind 4(Clone)"));
		Play.Frames(2);
		var lisa = Resources.Load<EnemyMetadata>("Metadatas/Enemies/Lisa");
		Assert.Equal("true", PlayerPrefs.GetString("EnddingEnd"));
		Assert.False(Linker.Get<Enemies>().IsNew(lisa));
		Assert.Equal(1, Linker.Get<Enemies>().GetDefeatCount(lisa));
		Until("Home");
		Assert.Contains("************************************** Story10", Play.log);   // index 9, then the first again
		Assert.Equal(1, PlayerPrefs.GetInt("StageNumber"));
		Assert.Equal("false", PlayerPrefs.GetString("Stage5"));
		Assert.Equal(1, PlayerPrefs.GetInt("RoundCount"));
		Assert.Equal("false", PlayerPrefs.GetString("GiveColonge"));
		LevelUp(10);
		Until("Home");
		Assert.Equal(1, Linker.Get<Inventory>().enemyBooster.count);   // the stage-2 gift, once a round
		Play.Frames(0.1f);
		Assert.Equal("1", Linker.Get<HeroStatusWidget>().enemyBoosterCountLabel.text);
		Play.Tap("Story Button");
		Play.Tap("Home Button");
		// Switching screens away and back does not give the gift again.
		Assert.Equal(1, Linker.Get<Inventory>().enemyBooster.count);
		Play.NoException();
	}
}
