/*
 * Shows a review prompt button whose label, popup text, target URL and marker file name all come
 * from server bindings. Start removes the object when the "admode" binding is "0". A touch,
 * allowed only once WeaponButton.isFirstBuy is set, opens a popup whose button type is "false"
 * while DM.boost is positive and "ok" otherwise. OnBuy opens the review URL and, two seconds
 * later, DelayPresent writes the marker file and plays a sound only if the file did not exist.
 */
using UnityEngine;
using System.IO;

public class ReviewBoost : MonoBehaviour {

	DataManager DM;
	private SpriteRenderer sr;				//ゲームオブジェクトの表示/非表示の操作
	SoundManager SM;

	public GameObject Text;

	GameObject obj;
	private float delayPresentTime = 300f;

	void Start () {
		DM = DataManager.Instance;
		SM = SoundManager.Instance;
		sr = GameObject.Find ("ReviewIcon").GetComponent<SpriteRenderer> ();

		Text.GetComponent<TextMesh> ().text = SylaRiaFramework.Server.GetBind ("review_popup_icon_title", 1);

		if (SylaRiaFramework.Server.GetBind ("admode", 1) == "0") {
			sr.enabled = false;
			Destroy (gameObject);
		}
	}
	private void OnLongTouch(){
		GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 1f);
	}
	private void OnLongTouchEnd(){
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
	}

	private void OnTouch(){
		// Checked again here because Destroy only takes effect at the end of the frame.
		if (SylaRiaFramework.Server.GetBind ("admode", 1) == "0") {
			return;
		}
		OnLongTouchEnd ();
		if (!WeaponButton.isFirstBuy) {
			return;
		}
		string iconPath = "PurchaseScene/Share/Review/ReviewIcon.png";

		if (DM.boost > 0) {
			string[] text = { 
				SylaRiaFramework.Server.GetBind ("review_popup_title", 1),
				SylaRiaFramework.Server.GetBind ("review_popup_disc", 1),
				string.Empty,
				"false" 							// 3 : ﾎﾞﾀﾝのﾀｲﾌﾟ
			};
			SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		} else {
			string[] text = { 
				SylaRiaFramework.Server.GetBind ("review_popup_title", 1),
				SylaRiaFramework.Server.GetBind ("review_popup_disc", 1),
				string.Empty,
				"ok"								// 3 : ﾎﾞﾀﾝのﾀｲﾌﾟ
			};
			SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		}
	}

	private void OnBuy(){
		Application.OpenURL (SylaRiaFramework.Server.GetBind ("review_url", 1));

		Invoke ("DelayPresent", 2f);

		SMonoBehaviour<PopupInit>.Instance.OnClose (false);
	}

	private void DelayPresent(){
		// An existing marker file ends the method silently, so the sound plays at most once while
		// the file remains.
		if (!File.Exists (Application.persistentDataPath + "/" + SylaRiaFramework.Server.GetBind ("is_review_file", 1))) {
			File.WriteAllText (Application.persistentDataPath + "/" + SylaRiaFramework.Server.GetBind ("is_review_file", 1), "1");
		} else {
			return;
		}
		SM.PlaySE(1);
	}
}
