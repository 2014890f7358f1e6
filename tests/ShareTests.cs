/*
 * Checks the popups behind the share, achievement and boost buttons, what pressing them prints,
 * writes or grants, and how many seconds pass before their delayed effects happen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest {
	const string Img = "PurchaseScene/TuneUpItem/TuneUpItem/";

	[Fact]
	public void AchievementButtonSharesTheLargeImageWhenItExists () {
		// Only touchProd1's large image exists, so that image is shared. WeaponAAUP1 has none, so
		// the plain name is shared instead.
		Start ("{\"sumprod\":12345,\"achievement\":{\"touchProd1\":1,\"WeaponAAUP1\":1}}", Img + "touchProd1L.png");
		Game.Tap ("Achievement/touchProd1/AchieveButton");
		Assert.Equal (new [] { "棍棒", "棍棒を手に入れた", "", "achievement" }, Popup ());
		Game.Tap ("buy");
		Assert.Contains ("image " + dir + "/Img/" + Img + "touchProd1L.png facebook", output.ToString ());

		Game.Tap ("Achievement/WeaponAAUP1/AchieveButton");
		Game.Tap ("buy");
		Assert.Contains ("image " + dir + "/Img/" + Img + "WeaponAAUP1.png facebook", output.ToString ());
	}

	[Fact]
	public void StoryAchievementButtonReplaysItsStory () {
		Start ("{\"achievement\":{\"story1\":1}}");
		Game.Tap ("Achievement/story1/AchieveButton");
		Assert.Equal ("ok", Popup () [3]);
		Game.Tap ("buy");
		Assert.Equal ("Story", Application.loadedLevelName);
		Assert.Equal ("StoryScene/story1.png", Game.Find ("StoryManager/Story(Clone)").GetComponent<SpriteSetting> ().path);
		Assert.DoesNotContain ("Share:", output.ToString ());
	}

	[Fact]
	public void ShareButtonSharesTheScreenshot () {
		Start ("{\"sumprod\":12345}");
		Game.Tap ("ShareButton");
		Assert.Equal (new [] { "シェアする", "SNSにシェアする", "", "screenshot" }, Popup ());
		Game.Tap ("buy");
		Assert.Contains ("Share: 生贄を12,345人捧げた！ #邪神さま https://example.com/jashin image " + dir + "/Img/src.png facebook https://example.com/jashin/facebook line line://msg/image/" + dir + "/Img/src.png", output.ToString ());
		Assert.True (SylaRiaFramework.App.isPostBoost);
	}

	[Fact]
	public void ShareBoostGivesTwentySanOnceAfterTheFirstShare () {
		Start ("{" + Explained (10) + "}");
		Game.Tap ("ShareBoost");
		Assert.Equal (new [] { "シェアして生贄ブースト！", "server" }, new [] { Popup () [0], Popup () [3] });
		// Sent straight to the button rather than through Tap, because Tap would run three more
		// seconds before the timing checks.
		Game.Find ("Popup/Window/Button").SendMessage ("OnTouch");
		Assert.Contains ("image " + dir + "/title.png", output.ToString ());
		// The chip grant arrives between 5.5 and 6.5 seconds after the press and is written to the
		// chip file. is_share then marks the share as done, so a second share and a long wait give
		// nothing more.
		Game.Run (5.5f);
		Assert.Equal (0, SylaRiaFramework.User.chip);
		Game.Run (1);
		Assert.Equal (20, SylaRiaFramework.User.chip);
		Assert.Equal ("20", File.ReadAllText (dir + "/chip"));
		Assert.True (File.Exists (dir + "/is_share"));

		Game.Tap ("buy");
		Game.Tap ("wait");
		Assert.Equal (20, SylaRiaFramework.User.chip);
	}

	[Fact]
	public void ShareBoostAnswersOnlyAfterTheFirstBuyAndShowsARunningBoost () {
		Start ("{\"boost\":30}");
		Game.Tap ("ShareBoost");
		// Before the first weapon purchase, ShareBoost opens no popup, even with a boost in the
		// save.
		Assert.Null (Popup ());
		WeaponButton.isFirstBuy = true;
		Game.Tap ("ShareBoost");
		Assert.Equal (new [] { "生贄ブースト中", "no button" }, new [] { Popup () [0], Popup () [3] });
	}

	[Fact]
	public void ReviewBoostOpensTheReviewPageAndRecordsItTwoSecondsLater () {
		Start ("{" + Explained (10) + "}");
		Assert.Equal ("レビュー", Text ("ReviewBoost/Text"));
		Game.Tap ("ReviewBoost");
		Assert.Equal (new [] { "レビューのお願い", "レビューを書いて邪神さまを応援しよう", "", "ok" }, Popup ());
		Game.Find ("Popup/Window/Button").SendMessage ("OnTouch");
		Assert.Contains ("OpenURL: https://example.com/jashin/review", output.ToString ());
		Assert.Null (Popup ());
		// is_review appears between 1.5 and 2.5 seconds after the press.
		Game.Run (1.5f);
		Assert.False (File.Exists (dir + "/is_review"));
		Game.Run (1);
		Assert.True (File.Exists (dir + "/is_review"));
	}

	[Fact]
	public void ReviewBoostIsGoneWhenTheServerSaysAdmodeZero () {
		string bind = Path.GetTempFileName ();
		// Makes a copy of the bind file with admode set to 0 and points the server at it before
		// Start reads it; Dispose puts the original path back.
		File.WriteAllText (bind, File.ReadAllText (SylaRiaFramework.Server.bindPath).Replace ("admode,1", "admode,0"));
		SylaRiaFramework.Server.bindPath = bind;
		Start ("{}");
		Assert.Null (GameObject.Find ("ReviewBoost"));
		Assert.Null (GameObject.Find ("ReviewIcon"));
		File.Delete (bind);
	}
}
