// Stand-in for the Unity engine (the host program, not rebuilt here): its small types, rendering and sound
// components (which print instead of drawing or playing), and Application, with Unity's meaning.
using System;
using System.IO;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play () { Debug.Log ("BGM: " + clip.name); }
		public void PlayOneShot (AudioClip clip) { Debug.Log ("SE: " + clip.name); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Mathf {
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 1/30 here, while Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		public static string persistentDataPath {
			get {
				// Unity picks a platform folder and does not read PERSISTENT_DATA_PATH.
				string path = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? Path.Combine (AppContext.BaseDirectory, "persistentData");
				Directory.CreateDirectory (path);
				return path;
			}
		}
		public static string streamingAssetsPath { get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string loadedLevelName { get; internal set; }
		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Host.pendingLevel = name; }
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }
	}
}
