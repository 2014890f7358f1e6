// Unity's part: what Unity's Main scene would hold, built in code. Prefabs are inactive children of
// the persistent managers that hold them.
using UnityEngine;

public static partial class Game {
	/// <summary>
	/// Managers are root objects. Prefab subtrees are built inactive, so the stub's Find,
	/// FindObjectsOfType and SendMessage skip them until a clone is activated.
	/// </summary>
	public static void BuildMain () {
		Obj ("DataManager").AddComponent<DataManager> ();
		GameObject sound = Obj ("SoundManager");
		sound.AddComponent<AudioSource> ();
		SoundManager SM = sound.AddComponent<SoundManager> ();
		// Order is the index that PlaySE and PlayBGM use: PlaySE(0) gives se_decide, PlaySE(1)
		// gives se_buy, and PlayBGM(0) gives bgm_main.
		SM.se = new [] { Clip ("se_decide"), Clip ("se_buy") };
		SM.bgm = new [] { Clip ("bgm_main") };
		// Explain writes into the TextMesh on its own object, so both components must share it.
		Add<TextMesh> ("ExplainManager").gameObject.AddComponent<ExplainManager> ();
		Obj ("ServerManager").AddComponent<ServerManager> ();

		GameObject popup = Obj ("Popup");
		popup.AddComponent<CommonSetting> ();
		PopupInit PI = popup.AddComponent<PopupInit> ();
		// Window starts hidden. OnPopupUpdate shows it and OnClose hides it, and Game.Main prints
		// the popup only while it is shown.
		PI.content = Obj ("Window", popup, false);
		// Order matches OnPopupUpdate: text[0] goes to Title, text[1] to Explain and text[2] to
		// Detail, while text[3] only toggles Button.
		PI.texts = new [] { Add<TextMesh> ("Title", PI.content), Add<TextMesh> ("Explain", PI.content), Add<TextMesh> ("Detail", PI.content) };
		PI.icon = Add<SpriteRenderer> ("Icon", PI.content);
		PI.button = Add<SpriteRenderer> ("Button", PI.content).gameObject;
		PI.button.AddComponent<PopupButton> ();

		StoryManager story = Add<StoryManager> ("StoryManager");
		GameObject s = story.gameObject;
		// A null path leaves isDynamicSprite false, so no sprite loads at Start.
		story.story = Image ("Story", s, null, false);
		story.Text = Image ("Text", s, null, false);
		story.Text.AddComponent<CommonSetting> ();
		Image ("bt_start", story.Text, "StoryScene/bt_start.png");
		story.skipButton = Image ("SkipButton", s, "StoryScene/skip.png", false);
		story.skipButton.AddComponent<SkipButton> ();
		story.BG = Image ("BG", s, "StoryScene/bg.png", false);
		story.Banner = Image ("Banner", s, "StoryScene/banner.png", false);
		story.Filter0 = Image ("Filter0", s, "StoryScene/filter0.png", false);
		story.Filter1 = Image ("Filter1", s, "StoryScene/filter1.png", false);

		SceneCreator creator = Add<SceneCreator> ("SceneCreator");
		// The inactive prefab. SceneCreator.Start clones and activates it, so
		// GameObject.Find("WeaponAA") reaches only the clone's WeaponAA, since this one lies under
		// an inactive parent.
		GameObject prod = Obj ("ProdScene", creator.gameObject, false);
		creator.directories = new [] { prod };
		Add<TextMesh> ("StatusLeftBoard", prod).gameObject.AddComponent<StatusLeftBoard> ();
		Add<TextMesh> ("StatusBoard", prod).gameObject.AddComponent<StatusBoard> ();
		for (int i = 0; i < 5; i++) {
			GameObject log = Add<SpriteRenderer> ("EnemyLog" + i, prod).gameObject;
			// num ties each of the five log rows to index 0 to 4.
			log.AddComponent<EnemyLogButton> ().num = i;
			Add<SpriteRenderer> ("Icon", log);
			Add<TextMesh> ("LogMes", log);
		}
		GameObject board = Obj ("Achievement", prod);
		// CommonSetting.Update turns y = 700 into localPosition.y = -700 every frame.
		board.AddComponent<CommonSetting> ().y = 700;
		Achievement achievement = board.AddComponent<Achievement> ();
		// Hidden at once, so the button stays out of the way until something activates it.
		achievement.button = Add<CommonSetting> ("AchieveButton", board).gameObject;
		achievement.button.AddComponent<SpriteRenderer> ();
		achievement.button.AddComponent<AchievementButton> ();
		achievement.button.SetActive (false);
		achievement.icon = Image ("AchieveIcon", board, null, false);
		achievement.icon.AddComponent<CommonSetting> ();
		Add<SpriteRenderer> ("ShareButton", prod).gameObject.AddComponent<ShareButton> ();

		TuneUpItem shop = Obj ("TuneUpItem", prod).AddComponent<TuneUpItem> ();
		shop.ItemButton = Obj ("ItemButton", shop.gameObject, false);
		ItemButton item = Add<CommonSetting> ("BG", shop.ItemButton).gameObject.AddComponent<ItemButton> ();
		item.gameObject.AddComponent<SpriteRenderer> ();
		item.Icon = Image ("Icon", shop.ItemButton, null);
		item.Lock = Image ("Lock", shop.ItemButton, "PurchaseScene/TuneUpItem/lock.png");
		item.Close = Image ("Close", shop.ItemButton, "PurchaseScene/TuneUpItem/close.png");
		item.Annotation = Image ("Annotation", shop.ItemButton, "PurchaseScene/TuneUpItem/new.png");
		// Annotation gets no CommonSetting, so Update never overwrites its localPosition.
		foreach (GameObject o in new [] { item.Icon, item.Lock, item.Close }) o.AddComponent<CommonSetting> ();

		// key names both the object and the icon file: "WeaponAA" gives the tap path
		// WeaponAA/Button and the icon PurchaseScene/Weapon/WeaponAA.png.
		foreach (string key in new [] { "WeaponAA", "WeaponAB" }) {
			GameObject weapon = Obj (key, prod);
			WeaponButton button = Add<SpriteRenderer> ("Button", weapon).gameObject.AddComponent<WeaponButton> ();
			button.weapon = Image ("Icon", weapon, "PurchaseScene/Weapon/" + key + ".png");
			// Index 0 is Num and index 1 is Limit.
			button.weaponText = new [] { Add<TextMesh> ("Num", weapon).gameObject, Add<TextMesh> ("Limit", weapon).gameObject };
		}
		GameObject review = Add<SpriteRenderer> ("ReviewBoost", prod).gameObject;
		review.AddComponent<ReviewBoost> ().Text = Add<TextMesh> ("Text", review).gameObject;
		Image ("ReviewIcon", review, "PurchaseScene/Share/Review/ReviewIcon.png");
		GameObject share = Add<SpriteRenderer> ("ShareBoost", prod).gameObject;
		share.AddComponent<ShareBoost> ().Text = Add<TextMesh> ("Text", share).gameObject;
	}

	/// <summary>
	/// Setting the parent puts the object in the parent's child list, so FindChild, Print and
	/// Instantiate see it; with no parent it is a root.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Always active, with no way to start it hidden.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component {
		return Obj (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// isDynamicSprite is true just when path is non-null, so only then does SpriteSetting.Start
	/// load a sprite.
	/// </summary>
	static GameObject Image (string name, GameObject parent, string path, bool active = true) {
		GameObject o = Obj (name, parent, active);
		o.AddComponent<SpriteRenderer> ();
		SpriteSetting setting = o.AddComponent<SpriteSetting> ();
		setting.path = path;
		setting.isDynamicSprite = path != null;
		return o;
	}

	/// <summary>
	/// The clip carries only its name, which the AudioSource stub prints.
	/// </summary>
	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}
}
