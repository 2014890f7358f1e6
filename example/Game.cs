// Unity's part, nothing more: builds what the Main scene holds, runs frames and passes the player's taps on.
// dotnet run -- <taps>: an object's path (WeaponAA/Button) is tapped, "buy" taps the popup's button,
// "slide=N" drags the story by N, "wait" lets 10 seconds pass.
using System.Linq;
using UnityEngine;

public static partial class Game {
	public static void Main (string[] args) {
		Start ();
		foreach (string arg in args) {
			Debug.Log ("> " + arg);
			Tap (arg);
			if (PopupInit.Instance.content.activeSelf) {
				Debug.Log ("Popup:");
				Print (PopupInit.Instance.content, "");
				if (PopupInit.Instance.button.activeSelf) Debug.Log ("  Window/Button: " + PopupInit.Instance.shareType);
			}
		}
		Debug.Log ("Screen (" + Application.loadedLevelName + "):");
		foreach (GameObject o in Host.objects.Where (o => (object)o.transform.parent == null).ToList ()) Print (o, "");
	}

	// Prints each active object that shows a text or a sprite, with its position.
	static void Print (GameObject o, string path) {
		if (!o.activeSelf) return;
		path += o.name;
		TextMesh tm = o.GetComponent<TextMesh> ();
		SpriteRenderer sr = o.GetComponent<SpriteRenderer> ();
		if (tm != null && tm.text != "") Debug.Log ("  " + path + " " + o.transform.localPosition + ": " + tm.text.TrimEnd ().Replace ("\n", " / "));
		if (sr != null && sr.enabled && sr.sprite != null) Debug.Log ("  " + path + " " + o.transform.localPosition + ": " + sr.sprite.name + (sr.color.r == 0 ? " (black)" : ""));
		foreach (Transform child in o.transform) Print (child.gameObject, path + "/");
	}

	public static void Start () {
		Host.Launch ("Main");
		BuildMain ();
		while (!DataManager.Instance.isLoadedAll) Host.Frame ();
		Run (1);
	}

	public static void Run (float seconds) {
		for (float end = Time.time + seconds; Time.time < end; ) Host.Frame ();
	}

	public static void Tap (string arg) {
		if (arg == "buy") {
			Find ("Popup/Window/Button").SendMessage ("OnTouch");
		} else if (arg.StartsWith ("slide=")) {
			StoryManager.Instance.OnSlide (float.Parse (arg.Substring (6)));
		} else if (arg == "wait") {
			Run (10);
		} else {
			GameObject o = Find (arg);
			if (o == null) Debug.Log ("No object " + arg);
			else o.SendMessage ("OnTouch");
		}
		Run (3);
	}

	public static GameObject Find (string path) {
		string[] names = path.Split ('/');
		GameObject o = GameObject.Find (names [0]);
		for (int i = 1; i < names.Length && o != null; i++) {
			Transform t = o.transform.FindChild (names [i]);
			o = t == null ? null : t.gameObject;
		}
		return o;
	}
}
