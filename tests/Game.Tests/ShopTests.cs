/*
 * Opens the shop and the Home cologne button and checks what each purchase path gives: store items
 * only once the test store is set to pay, serial codes once each, and colognes bought with points,
 * then used to fill the field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
	static int Boosters() { return Linker.Get<Inventory>().enemyBooster.count; }

	static ShopItem[] Items() {
		// One ShopItem per child of the grid, in the grid's order.
		return Linker.Get<ShopItems>().grid.GetChildList().Select(t => t.GetComponent<ShopItem>()).ToArray();
	}

	static void Buy(ShopItem item) {
		Host.Tap(item.gameObject);
		Play.Frames(0.1f);
	}

	[Fact]
	public void ShopListsTheStoreAndAppliesOnlyAPaidPurchase() {
		Play.NewProcess(null, SystemLanguage.English);
		Play.Start();
		Play.Tap("Shop Button");
		// While the shop is open the text ad is blocked and the Home button hidden; Back undoes
		// both.
		Assert.True(Linker.Get<AdvertisementControl>().forceBlockTextAd);
		Assert.Null(Play.Find("Home Button"));
		var items = Items();
		Assert.Equal(new[] { "Cologne x1", "Cologne x10", "Cologne x20", "Cologne x80", "Magic ribbon", "Lucky ribbon" }, items.Select(i => i.titleLabel.text));
		Assert.Equal("960", items[1].priceLabel.text);

		int begun = 0, ended = 0;
		Linker.Get<IAPTransaction>().onPurchasing += (s, a) => begun++;
		Linker.Get<IAPTransaction>().onPurchasingEnd += (s, a) => ended++;
		Buy(items[1]);
		Assert.Equal(1, begun);
		Assert.Equal(1, ended);
		// An unpaid purchase still raises both events once but gives nothing.
		Assert.Equal(0, Boosters());

		Linker.Get<EditorStore>().PayForTest(true);
		Buy(items[1]);
		Buy(items[4]);
		// After PayForTest(true), Cologne x10 gives 10 boosters and the Magic ribbon one exp
		// ticket.
		Assert.Equal(10, Boosters());
		Assert.Equal(1, Linker.Get<Inventory>().gainExpTicket.count);

		Play.Tap("Discount");
		Assert.NotNull(Play.Find("Discount Shop Items(Clone)"));
		Play.Tap("Back Button");
		Assert.False(Linker.Get<AdvertisementControl>().forceBlockTextAd);
		Assert.NotNull(Play.Find("Home Button"));
		Assert.NotNull(Linker.Get<HomeScreen>());
		Play.NoException();
	}

	static void Enter(string code) {
		Play.Tap("Serial Code");
		Play.Find("Input").GetComponent<UIInput>().value = code;
		Play.Tap("Send");
	}

	[Fact]
	public void SerialCodesGiveBoostersOnce() {
		Play.NewProcess();
		Play.Start();
		Play.Tap("Shop Button");
		Enter("YOUR_SERIAL_CODE_A");
		// A valid code gives 3 boosters and swaps the input dialog for the OK dialog.
		Assert.Equal(3, Boosters());
		Assert.Null(Play.Find("Serial Code Dialog(Clone)"));
		Assert.NotNull(Play.Find("Serial Code OK Dialog(Clone)"));
		Play.Tap("OK");

		Enter("YOUR_SERIAL_CODE_A");
		Assert.NotNull(Play.Find("Serial Code Used Dialog(Clone)"));
		Play.Tap("OK");
		Play.Find("Input").GetComponent<UIInput>().value = "WRONG";   // the used code's input stays open
		Play.Tap("Send");
		// A failing code closes the input dialog, and the count stays at 3.
		Assert.NotNull(Play.Find("Serial Code Failure Dialog(Clone)"));
		Assert.Null(Play.Find("Serial Code Dialog(Clone)"));
		Assert.Equal(3, Boosters());
		Play.NoException();
	}

	[Fact]
	public void ColognesAreBoughtWithPointsAndUsedOnTheField() {
		Play.NewProcess(null, SystemLanguage.English);
		Play.Start();
		Play.Tap("Cologne Button");
		// Before any balance is set a message dialog opens; its Button closes it.
		Assert.NotNull(Play.Find("Message Dialog"));
		Play.Tap("Button");

		YoumiU3dDemo.balance = 120;
		Play.Tap("Shop Button");
		Play.Tap("Back Button");
		Play.Tap("Cologne Button");
		Play.Tap("Yes");
		// Unpaid, Yes gives nothing; once PayForTest(true) is set it gives one booster.
		Assert.Equal(0, Boosters());
		Linker.Get<EditorStore>().PayForTest(true);
		Play.Tap("Cologne Button");
		Play.Tap("Yes");
		Assert.Equal(1, Boosters());

		Play.Tap("Cologne Button");
		Play.Tap("Use");
		// Use takes the booster only after some frames, and the field then holds maxPerWave
		// enemies with no dialog left open.
		Assert.Equal(1, Boosters());
		Play.Frames(1f);
		Assert.Equal(0, Boosters());
		Assert.Equal("0", Linker.Get<HeroStatusWidget>().enemyBoosterCountLabel.text);
		Assert.Equal(Constants.Enemy.maxPerWave, Linker.Get<EnemyManager>().enemies.Count);
		Assert.Equal(0, Linker.Get<AppDialogs>().root.dialogCount);
		Play.NoException();
	}
}
