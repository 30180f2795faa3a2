/*
 * Boots the root prefab with no screen and queries the loaded metadata: a character's unlock and
 * how it survives a second boot on the same folder, the staff's special-image condition and its
 * text, and the push-notification list that shrinks from level 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shipped Metadatas assets through the game's own lookups: character locks, the staff's
/// special-image rule, the local push definitions. No screen is needed.
/// </summary>
public class MetadataTests {
	// The root prefab (its services load the Metadatas) and no screen.
	static void Boot(string dataPath = null) {
		// A null path gives an empty data folder; passing the previous one restarts on the saved
		// state.
		Play.NewProcess(dataPath);
		Object.Instantiate(Resources.Load("Root"));
		Play.Frames(0.1f);
	}

	static T Named<T>(string name) where T : Metadata {
		// Single throws if the name matches none or more than one.
		return Metadatas.GetMetadatas<T>().Single(m => m.name == name);
	}

	[Fact]
	public void CharactersStayLockedUntilUnlockedAndTheUnlockIsSaved() {
		Boot();
		var fields = Metadatas.GetMetadatas<FieldMetadata>().OrderBy(f => f.order).ToArray();
		Assert.Equal(Enumerable.Range(1, 8), fields.Select(f => f.order));
		Assert.All(fields, f => Assert.True(f.hero != null && f.staff != null && f.dish != null));
		Assert.Contains(Metadatas.GetMetadatas<EnemyMetadata>(), e => e.name == "Lisa");
		// The base type alone lists one null entry, while SeekAssignables also finds derived types
		// such as heroes.
		Assert.Equal(new CharacterMetadata[] { null }, Metadatas.GetMetadatas<CharacterMetadata>());
		Assert.Contains(Metadatas.SeekAssignables<CharacterMetadata>(), c => c is HeroMetadata);

		var enemy = Named<EnemyMetadata>("Aki");
		var hero = fields[0].hero;
		Assert.True(enemy.isLocked);
		Assert.Equal("？？？", enemy.localizedShortName);
		Assert.Equal("？？？", hero.localizedSkillName);
		// TryUnlock returns true here and, like ForceUnlock, clears the lock and reveals the
		// names.
		Assert.True(enemy.TryUnlock());
		hero.ForceUnlock();
		Assert.False(enemy.isLocked);
		Assert.Equal("アキ", enemy.localizedShortName);
		Assert.Equal("仮の突風", hero.localizedSkillName);
		Assert.True(Named<EnemyMetadata>("Bea").isLocked);
		// Saved so the second boot on the same folder finds Aki unlocked and Bea still locked.
		Models.Save();
		Play.NoException();

		Boot(Application.persistentDataPath);
		Assert.False(Named<EnemyMetadata>("Aki").isLocked);
		Assert.True(Named<EnemyMetadata>("Bea").isLocked);
		Play.NoException();
	}

	[Fact]
	public void SpecialImageUnlocksByTheDefeatsOfTheEnemyOfItsOrderPlusSix() {
		Boot();
		var staff = Named<StaffMetadata>("Clerk");
		var target = Metadatas.GetMetadatas<EnemyMetadata>().Single(e => e.order == staff.order + 6);
		target.ForceUnlock();
		var enemies = Linker.Get<Enemies>();
		enemies.AddDefeatCount(target);
		enemies.AddDefeatCount(target);
		// Two defeats are not enough; the third is.
		Assert.False(staff.TryUnlockSpecialImage());
		Assert.True(staff.isLockedSpecialImage);
		enemies.AddDefeatCount(target);
		Assert.True(staff.TryUnlockSpecialImage());
		Assert.False(staff.isLockedSpecialImage);

		// The defeats asked for by the order of the target enemy.
		foreach (var rule in new[] { new[] { 10, 3 }, new[] { 16, 5 }, new[] { 21, 2 }, new[] { 22, 0 } }) {
			// For example order 10 asks for 3 defeats and order 22 for 0; the staff order moves
			// with it to keep the plus-six link.
			target.order = rule[0];
			staff.order = rule[0] - 6;
			Assert.Equal(target.localizedDisplayName + "を" + rule[1] + "回倒す", staff.GetUnlockableCondition());
		}
		Assert.Equal("Staff Free 1", staff.FindVoice("free").name);
		Assert.Equal("Staff Glad 1", staff.FindVoice("hero_eat_dish").name);
		Play.NoException();
	}

	[Fact]
	public void PushDefinitionsAddTheFifthBelowLevelFour() {
		Boot();
		var definitions = Constants.LocalPushNotification.ReadDefinitions().ToArray();
		// Delays in seconds, for example 7200 is two hours.
		Assert.Equal(new[] { 7200, 171000, 603000, 1812600, 84600 }, definitions.Select(d => d.delaySeconds));
		Assert.Equal(Enumerable.Range(1, 5).Select(i => "仮のお知らせ" + i), definitions.Select(d => d.message));

		// A fresh hero is below level 4 and gets all five; at 4 one is dropped.
		Models.Get<HeroModel>().level = 4;
		Assert.Equal(4, Constants.LocalPushNotification.ReadDefinitions().Count());
		Play.NoException();
	}
}
