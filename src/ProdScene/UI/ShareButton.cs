/*
 * A button that opens a share popup and, once the popup is confirmed, shares text and an image to
 * social apps. The share text and URL come from server bindings. The image depends on PopupInit's
 * current shareType: a saved screenshot, a title image, or an achievement icon.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	DataManager DM;
	SoundManager SM;
	private bool isUpdate;
	private GameObject obj;
	// Use this for initialization
	void Start () {
		DM = DataManager.Instance;
		SM = SoundManager.Instance;
	}
	
	private void OnLongTouch () {
		GetComponent<SpriteRenderer>().color = new Color (0.5f,0.5f,0.5f,1);
	}
	private void OnLongTouchEnd () {
		GetComponent<SpriteRenderer>().color = new Color (1,1,1,1);
	}
	private void OnTouch () {
		OnLongTouchEnd();
		// The fourth popup field is "screenshot", the kind of share this button offers.
		string[] stringArray = {"シェアする","SNSにシェアする","","screenshot"};
		string path = "PurchaseScene/Share/Share/TwitterIcon.png";
		PopupInit.Instance.OnPopupUpdate(stringArray,path,this.gameObject,0);
	}
	private void OnBuy(){
		SylaRiaFramework.App.isPostBoost = true;
		var title = DataManager.Instance.Rep(SylaRiaFramework.Server.GetBind("share_text", 1));
		var url = SylaRiaFramework.Server.GetBind("share_url", 1);
		// Any other shareType shares nothing but still plays the sound effect below.
		if(PopupInit.Instance.shareType == "screenshot"){
			Intent.Share(title, url, Application.persistentDataPath + "/Img/src.png", SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/Img/src.png");
		}else if(PopupInit.Instance.shareType == "server"){
			Intent.Share(title, url, Application.persistentDataPath + "/title.png", SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/title.png");
		}else if(PopupInit.Instance.shareType == "achievement"){
			// Replace swaps every ".png" in the path, so "a/b.png" becomes "a/bL.png". When no
			// sprite loads from that path, the unmodified popup path is shared instead.
			string path = PopupInit.Instance.path.Replace(".png","L.png");
			Debug.Log(path);
			Sprite loadSprite = SylaRiaFramework.Util.GetSprite(path, SylaRiaFramework.Util.center);
			if(loadSprite != null){
				Intent.Share(title, url, Application.persistentDataPath + "/Img/" + path, SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/Img/" + path);
			}else{
				Intent.Share(title, url, Application.persistentDataPath + "/Img/" + PopupInit.Instance.path, SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/Img/" + PopupInit.Instance.path);
			}
		}
		SM.PlaySE(1);
	}
}
