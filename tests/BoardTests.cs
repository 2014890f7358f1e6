/*
 * Checks, from a save written for each test, what the status boards, the enemy log and the
 * achievement board show, and where achievements are placed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest {
	[Fact]
	public void StatusBoardsShowTheFiguresAndLabelsInBothModes () {
		Start ("{\"sumprod\":12345.6,\"maxprod\":500,\"firstProdTime\":\"2026/12/01\",\"touchSumProd\":80,\"touch\":60,\"enemyEncount\":3,"
			+ "\"enemyBreakOnApp\":2,\"enemyBreakOnBack\":1,\"enemyDamage\":1500,\"enemyDestroy\":120000,\"tensei\":2}");
		// Nine figures, one per line. Decimals keep one place, counts such as touch have none, and
		// enemyDestroy closes the list.
		Assert.Equal ("12,345.6\n500.0\n2026/12/01\n80.0\n60\n3\n2\n1\n120,000.0\n", Text ("StatusBoard"));
		Assert.Equal ("総生贄数\n最大生贄数\n初めての生贄\nタッチ生贄数\nタッチ数\n敵との遭遇\n撃退(起動中)\n撃退(放置中)\n被害\n", Text ("StatusLeftBoard"));

		Global.isTwoParamater = true;
		Game.Run (0.1f);
		// With the flag on, a blank first line appears and the last figure becomes enemyDamage.
		// The left labels gain a first line for tensei 2.
		Assert.Equal ("\n12,345.6\n500.0\n2026/12/01\n80.0\n60\n3\n2\n1\n1,500.0\n", Text ("StatusBoard"));
		Assert.Equal ("2回目の転生\n総生贄数\n最大生贄数\n初めての生贄\nタッチ生贄数\nタッチ数\n敵との遭遇\n撃退(起動中)\n撃退(放置中)\n被害\n", Text ("StatusLeftBoard"));
	}

	[Fact]
	public void EnemyLogShowsEachLineAndTheEnemysPopup () {
		// The empty file under Img lets EnemyB's icon load. Entry 2 has no name, so its line is
		// blank and tapping it opens nothing.
		Start ("{\"enemyNameLog\":[\"EnemyA\",\"EnemyB\",\"\",\"\",\"\"],\"enemyDestroyLog\":[0,123456789,0,0,0]}", "ProdScene/EnemyManager/EnemyB.png");
		Assert.Equal ("被害なし", Text ("EnemyLog0/LogMes"));
		Assert.Equal ("-1億人", Text ("EnemyLog1/LogMes"));
		Assert.Equal ("ProdScene/EnemyManager/EnemyB.png", Game.Find ("EnemyLog1/Icon").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("", Text ("EnemyLog2/LogMes"));

		Game.Tap ("EnemyLog2");
		Assert.Null (Popup ());
		Game.Tap ("EnemyLog1");
		Assert.Equal (new [] { "ドラゴン", "説明:火を吐く\n最大で生贄の30%を削る\n", "", "no button" }, Popup ());
	}

	[Fact]
	public void EnemyLogCountsInUnitsUpToKei () {
		Start ("{\"enemyNameLog\":[\"EnemyA\",\"EnemyA\",\"EnemyA\",\"EnemyA\",\"EnemyA\"],"
			+ "\"enemyDestroyLog\":[9999,12345,1200000000000,50000000000000000,1000000000000000000000]}");
		string[] lines = Enumerable.Range (0, 5).Select (i => Text ("EnemyLog" + i + "/LogMes")).ToArray ();
		// Each amount is shown in whole units of the largest unit it reaches: 12345 is 1 man
		// (1e4), 1.2e12 is 1 chou, and 1e21 goes past the top unit, kei (1e16), so it reads
		// 100,000 kei. Amounts below 10,000 stay plain with a separator.
		Assert.Equal (new [] { "-9,999人", "-1万人", "-1兆人", "-5京人", "-100,000京人" }, lines);
	}

	[Fact]
	public void AchievementsBoardLaysOutAgainWhenAnotherIsAchieved () {
		Start ("{\"achievement\":{\"touchProd1\":1}}");
		// Rows are 110 apart. A second achievement of another type takes the next row, and the
		// first one stays where it was.
		Assert.Equal (new [] { 30f, 810f }, Position ("Achievement/touchProd1/AchieveButton"));
		Assert.Equal ("PurchaseScene/TuneUpItem/TuneUpItem/touchProd1.png", Game.Find ("Achievement/touchProd1/touchProd1").GetComponent<SpriteSetting> ().path);

		DM.achievement ["AutoProd0UP1"] = 1;
		Game.Run (0.1f);
		Assert.Equal (new [] { 30f, 810f }, Position ("Achievement/touchProd1/AchieveButton"));
		Assert.Equal (new [] { 30f, 920f }, Position ("Achievement/AutoProd0UP1/AchieveButton"));
		Assert.Equal (2 + 2, Game.Find ("Achievement").transform.Cast<Transform> ().Count ());		// the two prefabs and two folders
	}

	[Fact]
	public void AchievementsBoardGroupsByTypeInRowsOfFour () {
		Start ("{\"achievement\":{\"EnemyA\":1,\"EnemyB\":1,\"EnemyC\":1,\"EnemyD\":1,\"EnemyE\":1,\"touchProd1\":1,\"story1\":1}}");
		// Slots step 110 in both x and y. EnemyA to EnemyD fill x 30 to 360 and EnemyE wraps one
		// row down. The icon sits 45 right of and below its button, and each other type opens its
		// own row.
		Assert.Equal (new [] { 360f, 700f }, Position ("Achievement/EnemyD/AchieveButton"));
		Assert.Equal (new [] { 30f, 810f }, Position ("Achievement/EnemyE/AchieveButton"));
		Assert.Equal (new [] { 75f, 855f }, Position ("Achievement/EnemyE/EnemyE"));
		Assert.Equal ("ProdScene/EnemyManager/EnemyE.png", Game.Find ("Achievement/EnemyE/EnemyE").GetComponent<SpriteSetting> ().path);
		Assert.Equal (new [] { 30f, 920f }, Position ("Achievement/touchProd1/AchieveButton"));
		Assert.Equal (new [] { 30f, 1030f }, Position ("Achievement/story1/AchieveButton"));
	}
}
