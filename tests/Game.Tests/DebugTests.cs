/*
 * Checks two paths on Home: a shake that opens the debug window, whose buttons unlock every
 * character, raise the dishes and set the level, and the Escape key's quit dialog, which No closes
 * and Yes turns into a quit request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests {
	[Fact]
	public void ShakingShowsTheDebugWindowAndALevelButtonSetsTheLevel() {
		Play.NewProcess();
		// Set before Start; the finally puts it back so later tests do not inherit it.
		Debug.isDebugBuild = true;
		try {
			Play.Start("Home");
			Assert.Empty(DebugGUI.Host.VisibleControls());
			// A strong z acceleration is the shake that opens the window.
			Input.acceleration = new Vector3(0, 0, -3);
			Play.Frames(0.1f);
			var labels = DebugGUI.Host.VisibleControls().Select(c => c.label).ToList();
			Assert.Equal(new[] { "Home", "共通" }, labels.Take(2));
			Assert.Contains("Lv." + (int)Constants.Level.max, labels);

			// Hero and staff metadata (null as enemies) must not stop the unlocking.
			Assert.True(DebugGUI.Host.Press("全てのキャラクター開放"));
			Assert.All(Metadatas.SeekAssignables<CharacterMetadata>(), m => Assert.False(m.isLocked));
			Assert.True(DebugGUI.Host.Press("飯のレベルを上げる"));
			var dishes = Linker.Get<DishTable>().dishHolders.Where(h => h.dish).ToList();
			Assert.NotEmpty(dishes);
			// Every dish present ends at level 101 after one press.
			Assert.All(dishes, h => Assert.Equal(101, h.dish.level));

			Assert.True(DebugGUI.Host.Press("Lv.6"));
			Play.Frames(0.5f);
			var hero = Models.Get<HeroModel>();
			Assert.Equal(6, hero.level);
			// The level button puts total exp exactly on the level's threshold, and a story screen
			// follows.
			Assert.Equal(Constants.Level.CalcRequiredTotalExpFor(6), hero.totalExp);
			Assert.NotNull(Play.Find("Story"));
			Play.NoException();
		} finally {
			Debug.isDebugBuild = false;
		}
	}

	[Fact]
	public void TheBackKeyAsksToQuitOnceAndYesQuits() {
		Play.NewProcess();
		Play.Start("Home");
		Back();
		// The second Escape still leaves one dialog: the quit dialog is not stacked twice.
		Back();
		var dialogs = Linker.Get<AppDialogs>().root;
		Assert.Equal(1, dialogs.dialogCount);
		var body = dialogs.Get("Confirm Dialog").GetComponent<ConfirmDialog>().bodyLabel.text;
		Assert.Equal(Localization.Get("QUIT_WINDOW_BODY"), body);
		// Also proves the text was localized and is not the bare key.
		Assert.NotEqual("QUIT_WINDOW_BODY", body);
		Play.Tap("No");
		Assert.Equal(0, dialogs.dialogCount);

		// On Shop the back key brings the screen buttons back and goes Home.
		Play.Tap("Shop Button");
		Back();
		Assert.NotNull(Play.Find("Home"));
		Assert.NotNull(Play.Find("Home Button"));
		Assert.False(Application.quitRequested);

		Back();
		Play.Tap("Yes");
		Assert.True(Application.quitRequested);
		Play.NoException();
	}

	static void Back() {
		Host.PressKey(KeyCode.Escape);
		Play.Frames(0.2f);
	}
}
