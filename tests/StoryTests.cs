/*
 * Plays story 1 from the Main scene and checks what it shows and how its text scrolls and slides.
 * Then checks that skipping returns to a Main scene with one status board and the saved weapons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest {
	[Fact]
	public void StoryShowsScrollsSlidesAndSkipsBackToMain () {
		Start ("{\"weaponNum\":{\"WeaponAA\":2},\"achievement\":{\"story1\":1}}");
		StoryManager.Instance.ChangeStoryScene (1);
		Game.Run (0.1f);
		Assert.Null (GameObject.Find ("ProdScene"));
		string[] shown = Game.Find ("StoryManager").transform.Cast<Transform> ().Where (t => t.gameObject.activeSelf).Select (t => t.gameObject.name).ToArray ();
		Assert.Equal (new [] { "BG(Clone)", "Banner(Clone)", "Story(Clone)", "Text(Clone)", "SkipButton(Clone)", "Filter0(Clone)", "Filter1(Clone)" }, shown);
		Assert.Equal ("StoryScene/text1.png", Game.Find ("StoryManager/Text(Clone)").GetComponent<SpriteSetting> ().path);
		Assert.False (Game.Find ("StoryManager/Text(Clone)/bt_start").activeSelf);
		Assert.Contains ("BGM: bgm_main", output.ToString ());

		CommonSetting text = Game.Find ("StoryManager/Text(Clone)").GetComponent<CommonSetting> ();
		float y = text.y;
		Game.Run (1);
		Assert.True (text.y < y);
		// The scroll stops at y -100. A slide subtracts from y, so -300 takes it to 200, while
		// 301, which goes past that -100 end, is not applied.
		Game.Run (5);
		Assert.Equal (-100f, text.y);
		Game.Tap ("slide=-300");
		Assert.Equal (200f, text.y);
		Game.Tap ("slide=301");
		Assert.Equal (200f, text.y);

		Game.Tap ("StoryManager/SkipButton(Clone)");
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.Contains ("SE: se_decide", output.ToString ());
		Assert.Single (Object.FindObjectsOfType (typeof (StatusBoard)));
		Assert.DoesNotContain (Game.Find ("StoryManager").transform.Cast<Transform> (), t => t.gameObject.activeSelf);
		Assert.Equal ("×2\n", Text ("WeaponAA/Num"));
	}
}
