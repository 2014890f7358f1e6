// Stand-in for the phone's share sheet: prints what is shared.
using UnityEngine;

public static class Intent {
	public static void Share (string text, string url, string imagePath, string facebookUrl, string lineUrl) {
		Debug.Log ("Share: " + text + " " + url + " image " + imagePath + " facebook " + facebookUrl + " line " + lineUrl);
	}
}
