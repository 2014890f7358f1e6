/*
 * Drives one shared popup. OnPopupUpdate fills the three texts and the icon, blacks the icon out
 * for status 1 to 4, shows the button unless the fourth text is "false", stores path, that text as
 * shareType and the caller's object, and then opens the window. OnClose hides the window. OnShake
 * nudges the popup sideways over five frames through its CommonSetting.
 */
using UnityEngine;
using System.Collections;

public class PopupInit : SMonoBehaviour<PopupInit> {
	public GameObject content;		// 開閉する中身
	public TextMesh[] texts;		// 0 : タイトル, 1 : 説明, 2 : さらに詳しい情報
	public SpriteRenderer icon;
	public GameObject button;

	public string path;
	public string shareType;
	public GameObject obj;
	CommonSetting CS;

	void Start () {
		DontDestroyOnLoad (gameObject);
		CS = GetComponent<CommonSetting> ();
	}

	public void OnPopupUpdate (string[] text, string path, GameObject obj, int status = 0) {
		for (int i = 0; i < texts.Length; i++) {
			texts [i].text = text [i];
		}
		icon.sprite = SylaRiaFramework.Util.GetSprite (path, SylaRiaFramework.Util.center);
		if (status >= 1 && status <= 4) {
			icon.color = new Color (0f, 0f, 0f, 1f);
		} else {
			icon.color = new Color (1f, 1f, 1f, 1f);
		}
		button.SetActive (text [3] != "false");
		this.path = path;
		shareType = text [3];
		this.obj = obj;
		content.SetActive (true);
	}

	public void OnClose (bool isAnimation) {
		content.SetActive (false);
	}

	public void OnShake () {
		StartCoroutine (Shake ());
	}

	// 揺れの合計は0なので、揺れが重なっても元の位置に戻る
	private IEnumerator Shake () {
		foreach (float dx in new [] { 10f, -20f, 20f, -20f, 10f }) {
			CS.x += dx;
			yield return null;
		}
	}
}
