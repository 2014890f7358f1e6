/*
 * Loads the sprite at path, centred, into the SpriteRenderer: at Start only when isDynamicSprite
 * is set, or at once through SetSprite.
 */
using UnityEngine;

public class SpriteSetting : MonoBehaviour {
	public string path;
	public bool isDynamicSprite;

	void Start () {
		if (isDynamicSprite) {
			LoadSprite ();
		}
	}

	public void SetSprite (string path, bool isDynamicSprite, bool isAsync) {
		this.path = path;
		this.isDynamicSprite = isDynamicSprite;
		LoadSprite ();
	}

	private void LoadSprite () {
		GetComponent<SpriteRenderer> ().sprite = SylaRiaFramework.Util.GetSprite (path, SylaRiaFramework.Util.center);
	}
}
