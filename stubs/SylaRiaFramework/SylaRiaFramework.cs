// Stand-in for SylaRiaFramework, this studio's own framework (not to be had): only the members that the game calls.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SylaRiaFramework {
	public static class App {
		public static bool isPostBoost;
	}

	public static class User {
		public static int chip;
	}

	public static class Util {
		public static Vector2 center = new Vector2 (0.5f, 0.5f);

		// The sprite of the downloaded image persistentDataPath/Img/<path> when that file exists, else null.
		public static Sprite GetSprite (string path, Vector2 pivot) {
			if (!File.Exists (Application.persistentDataPath + "/Img/" + path)) return null;
			return new Sprite { name = path };
		}
	}

	// Stands in for the game server's values: column n of the row whose column 0 is key, in the file at bindPath.
	public static class Server {
		public static string bindPath = Path.Combine (AppContext.BaseDirectory, "stubs/SylaRiaFramework/bind.csv");

		public static string GetBind (string key, int n) {
			return File.ReadLines (bindPath).Select (line => line.Split (',')).First (row => row [0] == key) [n];
		}
	}
}
