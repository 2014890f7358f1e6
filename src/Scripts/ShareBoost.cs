/*
 * Offers a share button that hands text, a URL and an image path to Intent.Share and rewards the
 * first share. The popup's button type is "false" while DM.boost is positive and "server"
 * otherwise. OnBuy picks the image from PopupInit.shareType: a screenshot, a title image, or an
 * achievement image. Six seconds after sharing, DelayPresent writes a marker file named by a
 * server binding; only when that file did not exist yet does it add 20 to User.chip, play a sound
 * and push local data to the server.
 */
using UnityEngine;
using System.IO;

public class ShareBoost : MonoBehaviour {

	DataManager DM;
	private SpriteRenderer sr;
	SoundManager SM;

	public GameObject Text;

	GameObject obj;
	private float delayPresentTime = 6f;

	void Start () {
		DM = DataManager.Instance;
		SM = SoundManager.Instance;
		sr = GetComponent<SpriteRenderer> ();

		Text.GetComponent<TextMesh> ().text = "シェアして\nSAN値GET!";
	}
	private void OnLongTouch(){
		sr.color = new Color (0.5f, 0.5f, 0.5f, 1f);
	}
	private void OnLongTouchEnd(){
		sr.color = new Color (1f, 1f, 1f, 1f);
	}

	private void OnTouch(){
		OnLongTouchEnd ();
		// Nothing opens until the first weapon purchase has set WeaponButton.isFirstBuy.
		if (!WeaponButton.isFirstBuy) {
			return;
		}
		string iconPath = "PurchaseScene/Share/Share/TwitterIcon.png";

		if (DM.boost > 0) {
			string[] text = { 
				"生贄ブースト中",
				"SNSにシェアすると\n1分間生産スピードが\n2倍にアップできる\nSAN値がもらえる！",
				string.Empty,
				"false" 							// 3 : ﾎﾞﾀﾝのﾀｲﾌﾟ
			};
			SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		} else {
			string[] text = { 
				"シェアして生贄ブースト！",
				"SNSにシェアすると\n1分間生産スピードが\n2倍にアップできる\nSAN値がもらえる！",
				string.Empty,
				"server"							// 3 : ﾎﾞﾀﾝのﾀｲﾌﾟ
			};
			SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		}
	}

	private void OnBuy(){
		SylaRiaFramework.App.isPostBoost = true;
		string title = SMonoBehaviour<DataManager>.Instance.Rep (SylaRiaFramework.Server.GetBind("share_text",1));
		string url = SylaRiaFramework.Server.GetBind ("share_url",1);

		// Any other shareType sends nothing but still plays the sound and schedules the reward
		// check.
		if (SMonoBehaviour<PopupInit>.Instance.shareType == "screenshot") {
			Intent.Share (
				title, 
				url,
				Application.persistentDataPath + "/Img/src.png",
				SylaRiaFramework.Server.GetBind("facebook_url",1),
				"line://msg/image/" + Application.persistentDataPath + "/Img/src.png"
			);
		} else if (SMonoBehaviour<PopupInit>.Instance.shareType == "server") {
			Intent.Share (
				title, 
				url,
				Application.persistentDataPath + "/title.png",
				SylaRiaFramework.Server.GetBind("facebook_url",1),
				"line://msg/image/" + Application.persistentDataPath + "/title.png"
			);
		} else if (SMonoBehaviour<PopupInit>.Instance.shareType == "achievement") {
			// Achievement shares prefer a variant with L before the extension, so Foo.png becomes
			// FooL.png, and fall back to the plain path when no sprite loads for it.
			string path = SMonoBehaviour<PopupInit>.Instance.path.Replace (".png", "L.png");
			Debug.Log (path);
			if (SylaRiaFramework.Util.GetSprite (path, SylaRiaFramework.Util.center) != null) {
				Intent.Share (
					title, 
					url,
					Application.persistentDataPath + "/Img/" + path,
					SylaRiaFramework.Server.GetBind("facebook_url",1),
					"line://msg/image/" + Application.persistentDataPath + "/Img/" + path
				);
			} else {
				Intent.Share (
					title, 
					url,
					Application.persistentDataPath + "/Img/" + SMonoBehaviour<PopupInit>.Instance.path,
					SylaRiaFramework.Server.GetBind("facebook_url",1),
					"line://msg/image/" + Application.persistentDataPath + "/Img/" + SMonoBehaviour<PopupInit>.Instance.path
				);
			}
		}
		SM.PlaySE (1);
		Invoke ("DelayPresent", delayPresentTime);
	}

	private void DelayPresent(){
		// The marker file makes the 20-chip reward a one-time grant.
		if (!File.Exists (Application.persistentDataPath + "/"+SylaRiaFramework.Server.GetBind("is_share_file",1))) {
			File.WriteAllText (Application.persistentDataPath + "/"+SylaRiaFramework.Server.GetBind("is_share_file",1), "1");
			SylaRiaFramework.User.chip += 20;
		} else {
			return;
		}
		SM.PlaySE(1);
		StartCoroutine (SMonoBehaviour<ServerManager> .Instance.LocalToServer (true));
	}
}
