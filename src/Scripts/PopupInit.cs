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

	private IEnumerator Shake () {
		float x = CS.x;
		for (int i = 0; i < 6; i++) {
			CS.x = x + (i % 2 == 0 ? 10f : -10f);
			yield return null;
		}
		CS.x = x;
	}
}
