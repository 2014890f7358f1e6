using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is global state: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game the README's way (Game.Start builds the Main scene) on a save and images made for the test,
// and keeps what it prints.
public abstract class GameTest : IDisposable {
	/// <summary>
	/// Read once, so Dispose can put back what a test changes.
	/// </summary>
	static readonly string bindPath = SylaRiaFramework.Server.bindPath;
	static readonly CultureInfo culture = CultureInfo.CurrentCulture;
	/// <summary>
	/// A fresh directory for each test, so save, chip and flag files never carry over.
	/// </summary>
	protected readonly string dir = Path.Combine (Path.GetTempPath (), "jashin-" + Guid.NewGuid ());
	protected readonly StringWriter output = new StringWriter ();

	protected void Start (string save, params string[] images) {
		// Set before anything is written, so the save and all of the game's reads land in dir.
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", dir);
		File.WriteAllText (Application.persistentDataPath + "/save.json", save);
		foreach (string image in images) {
			Directory.CreateDirectory (Path.GetDirectoryName (dir + "/Img/" + image));
			File.WriteAllText (dir + "/Img/" + image, "");
		}
		Console.SetOut (output);
		// These statics outlive a test and must be reset before each start.
		WeaponButton.isFirstBuy = false;
		Global.isTwoParamater = false;
		SylaRiaFramework.User.chip = 0;
		Game.Start ();
	}

	public void Dispose () {
		// output belongs to this test, so a new console writer is put back.
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		SylaRiaFramework.Server.bindPath = bindPath;
		CultureInfo.CurrentCulture = culture;
		Directory.Delete (dir, true);
	}

	// "isExplained" with the tutorial steps 1 to step done.
	protected static string Explained (int step) {
		// Index 0 is always false. For example, Explained(2) gives false, true, true, then false
		// up to the 18th.
		return "\"isExplained\":[" + string.Join (",", Enumerable.Range (0, 18).Select (i => i >= 1 && i <= step ? "true" : "false")) + "]";
	}

	protected static DataManager DM { get { return DataManager.Instance; } }
	protected static string Text (string path) { return Game.Find (path).GetComponent<TextMesh> ().text; }
	protected static string[] Popup () {
		PopupInit popup = PopupInit.Instance;
		// Null while the popup is hidden. Otherwise the texts, then the share type or "no button".
		return popup.content.activeSelf ? popup.texts.Select (t => t.text).Append (popup.button.activeSelf ? popup.shareType : "no button").ToArray () : null;
	}
	protected static float[] Position (string path) {
		CommonSetting CS = Game.Find (path).GetComponent<CommonSetting> ();
		return new [] { CS.x, CS.y };
	}
}
