/*
 * Buys weapons and items through the game's own popups on saved states. Covers the first weapon's
 * tutorial order, how weapon costs grow, when a purchase is refused, the item grid, what each item
 * type does, and the rules that unlock items.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest {
	static ItemButton Item (string key) { return Game.Find ("TuneUpItem/" + key + "/BG").GetComponent<ItemButton> (); }
	/// <summary>
	/// Taps the object, then the popup's button, and each tap is followed by three seconds of
	/// frames.
	/// </summary>
	static void Buy (string path) {
		Game.Tap (path);
		Game.Tap ("buy");
	}

	[Fact]
	public void WeaponAAIsBoughtFirstWithTheTutorial () {
		// The save has no isExplained, so the tutorial is at its start and only WeaponAA answers a
		// tap.
		Start ("{\"Prod\":100}");
		Game.Tap ("WeaponAB/Button");
		Assert.Null (Popup ());
		Game.Tap ("WeaponAA/Button");
		Assert.Equal (new [] { "ナイフ", "必要コスト:10\n個数:0\n所持制限:10\n生贄を少し集める", "", "buy" }, Popup ());
		Assert.Equal ("武器を買ってみよう", Text ("ExplainManager"));

		Game.Tap ("buy");
		// WeaponAA costs 10 with none owned, so 100 leaves 90. The purchase also ends the
		// first-buy step and lets WeaponAB open.
		Assert.Equal (90m, DM.Prod);
		Assert.Equal ("×1\n", Text ("WeaponAA/Num"));
		Assert.Equal ("最大:10個\n", Text ("WeaponAA/Limit"));
		Assert.True (WeaponButton.isFirstBuy);
		Assert.Equal ("武器で生贄が集まりやすくなった", Text ("ExplainManager"));
		Assert.Null (Popup ());
		Game.Tap ("WeaponAB/Button");
		Assert.Equal ("斧", Popup () [0]);
	}

	[Fact]
	public void WeaponCostGrowsAndTheLimitOrLackOfProdShakesThePopup () {
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");		// the table's "1.5" still reads 1.5 on a comma device
		Start ("{\"Prod\":40,\"weaponNum\":{\"WeaponAA\":2,\"WeaponAB\":5}," + Explained (10) + "}");
		Buy ("WeaponAA/Button");
		Assert.Equal (40m - 22.5m, DM.Prod);		// 10 x 1.5^2
		Assert.StartsWith ("必要コスト:34\n個数:3\n", Popup () [1]);	// 10 x 1.5^3 = 33.75

		// The 17.5 left is below the next cost of 33.75. The popup shifts to x 10 and is back at 0
		// a second later, and the count stays the same.
		Game.Find ("Popup/Window/Button").SendMessage ("OnTouch");
		Assert.Equal (10f, PopupInit.Instance.GetComponent<CommonSetting> ().x);
		Game.Run (1);
		Assert.Equal (0f, PopupInit.Instance.GetComponent<CommonSetting> ().x);
		Assert.Equal (3, DM.weaponNum ["WeaponAA"]);

		DM.Prod = 1000;
		// WeaponAB already has 5. Even with plenty of Prod the purchase is refused and only a
		// limit message is logged.
		Buy ("WeaponAB/Button");
		Assert.Equal (5, DM.weaponNum ["WeaponAB"]);
		Assert.Equal (1000m, DM.Prod);
		Assert.Contains ("保持制限に引っ掛かっています", output.ToString ());
	}

	[Fact]
	public void ItemShopLaysOutTheItemsAndBuysEachType () {
		// Explained(17) finishes the tutorial, and touch 60 with six AutoProd0 meets the unlock
		// rules. The items sit in two columns 330 apart and rows 110 apart from y 535, with each
		// icon 45 right of and below its button.
		Start ("{\"Prod\":5000,\"touch\":60,\"autoprodNum\":{\"AutoProd0\":6}," + Explained (17) + "}");
		Assert.Null (Game.Find ("TuneUpItem/touchProd0"));
		Assert.Equal (new [] { 30f, 535f }, Position ("TuneUpItem/touchProd1/BG"));
		Assert.Equal (new [] { 360f, 535f }, Position ("TuneUpItem/AutoProd0UP1/BG"));
		Assert.Equal (new [] { 30f, 645f }, Position ("TuneUpItem/AutoProd0UP2/BG"));
		Assert.Equal (new [] { 75f, 580f }, Position ("TuneUpItem/touchProd1/Icon"));

		Buy ("TuneUpItem/touchProd1/BG");
		Assert.Equal (new [] { 1, 0 }, new [] { DM.touchLevel, DM.itemStatus ["touchProd1"] });
		Assert.Equal ("touchProd1", DM.TouchprodName);
		Assert.Equal (1, DM.achievement ["touchProd1"]);
		Buy ("TuneUpItem/WeaponAAUP1/BG");
		Assert.Equal (20, DM.weaponLimit ["WeaponAA"]);
		Buy ("TuneUpItem/AutoProd0UP1/BG");
		// The upgrade raises AutoProd0's speed to 3, so the total speed becomes 6 × 3 = 18.
		Assert.Equal (new [] { 3m, 18m }, new [] { DM.autoprodSpeed ["AutoProd0"], DM.speed });
		Buy ("TuneUpItem/Potion/BG");
		Assert.Equal (1, DM.itemNum ["Potion"]);
		Buy ("TuneUpItem/SanPotion/BG");
		Assert.Equal (30f, DM.energy);
		// The costs 100, 300, 200, 50 and 80 add up to 730, which leaves 4270.
		Assert.Equal (5000m - 100 - 300 - 200 - 50 - 80, DM.Prod);
		Buy ("TuneUpItem/Hanabi/BG");
		Assert.Equal ("Story", Application.loadedLevelName);
		Assert.Equal (1, DM.achievement ["Hanabi"]);
	}

	[Fact]
	public void ItemsUnlockByTouchesItemsAndAutoProductionAndNotBeforeTheTutorial () {
		Start ("{\"Prod\":0,\"touch\":10," + Explained (14) + "}");
		Game.Tap ("TuneUpItem/Potion/BG");
		Assert.Null (Popup ());
		ExplainManager.Instance.isExplained [15] = ExplainManager.Instance.isExplained [16] = true;

		// These are the starting statuses at step 16 with 10 touches and nothing owned or bought.
		// The steps below show which change moves each one.
		Assert.Equal (new [] { 2, 2, 3, 4, 2 }, new [] { Item ("touchProd1").status, Item ("WeaponAAUP1").status, Item ("AutoProd0UP1").status, Item ("AutoProd0").status, Item ("Hanabi").status });
		Game.Tap ("TuneUpItem/touchProd1/BG");
		Assert.Equal (new [] { "?????", "必要コスト:100\nボタンを50回タップで\nアンロック", "", "no button" }, Popup ());
		Game.Tap ("TuneUpItem/WeaponAAUP1/BG");
		Assert.Equal ("必要コスト:300\n棍棒購入でアンロック", Popup () [1]);
		// 50 touches meet touchProd1's condition, and its status goes from 2 to 1.
		DM.touch = 50;
		Game.Run (0.1f);
		Assert.Equal (1, Item ("touchProd1").status);
		// Marking touchProd1 as bought (status 0) unlocks WeaponAAUP1 and Hanabi.
		DM.itemStatus ["touchProd1"] = 0;
		Game.Run (0.1f);
		Assert.Equal (new [] { 1, 1 }, new [] { Item ("WeaponAAUP1").status, Item ("Hanabi").status });
		Assert.True (Game.Find ("TuneUpItem/Hanabi/Annotation").activeSelf);
		Game.Tap ("TuneUpItem/Hanabi/BG");
		Assert.Equal ("false", DM.itemAnnotation ["Hanabi"]);
		Game.Tap ("buy");
		Assert.Equal (1, Item ("Hanabi").status);

		// Owning one AutoProd0 moves it to status 0, and its upgrades stay at 2 until ten are
		// owned. Buying UP1 then unlocks UP2.
		DM.autoprodNum ["AutoProd0"] = 1;
		Game.Run (0.1f);
		Assert.Equal (new [] { 2, 0, 2 }, new [] { Item ("AutoProd0UP1").status, Item ("AutoProd0").status, Item ("AutoProd0UP2").status });
		Game.Tap ("TuneUpItem/AutoProd0UP1/BG");
		Assert.Equal ("必要コスト:200\n信者5個でアンロック", Popup () [1]);
		Game.Tap ("TuneUpItem/AutoProd0/BG");
		Assert.Equal (new [] { "信者", "必要コスト:10\n解放済み\n生贄を集めてくれる", "", "open" }, Popup ());
		DM.autoprodNum ["AutoProd0"] = 10;
		Game.Run (0.1f);
		Assert.Equal (new [] { 1, 2 }, new [] { Item ("AutoProd0UP1").status, Item ("AutoProd0UP2").status });
		DM.itemStatus ["AutoProd0UP1"] = 0;
		Game.Run (0.1f);
		Assert.Equal (1, Item ("AutoProd0UP2").status);
	}
}
