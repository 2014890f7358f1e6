/*
 * Shows one achievement as a tappable button. Once the shared data tables finish loading, it reads
 * the achievement's title, explanation and type, and a tap opens a popup with them. The table row
 * key is the parent object's name, so the parent must be named after an entry in the achievement
 * table. Confirming the popup either jumps to a story scene or shares an image, depending on the
 * achievement's type.
 */
using UnityEngine;
using System.Collections;

public class AchievementButton : MonoBehaviour {
	DataManager DM;
	SoundManager SM;
	private string key;
	private string title;
	private string explain;
	public GameObject Icon;
	private string iconPath;
	private bool isUpdate;
	private int type;
	private GameObject obj;

	// Use this for initialization
	void Start () {
		SM = SoundManager.Instance;
		key = transform.parent.gameObject.name;
		DM = DataManager.Instance;
		iconPath = Icon.GetComponent<SpriteSetting>().path;
		StartCoroutine(Init());
	}
	/// <summary>
	/// Polls every 0.1 seconds instead of reading the table in Start, because the table may not be
	/// loaded yet. isUpdate is set last, so taps are ignored until all three fields are filled.
	/// </summary>
	private IEnumerator Init(){
		while(!DM.isLoadedAll){
			yield return new WaitForSeconds(0.1f);
		}

		title = DM.tableAchievement[key][1];
		explain = DM.tableAchievement[key][2];
		// Column 3 must hold an integer; the value 4 marks an achievement that opens a story.
		type = int.Parse(DM.tableAchievement[key][3]);
		isUpdate = true;
	}
	private void OnLongTouch () {
		GetComponent<SpriteRenderer>().color = new Color (0.5f,0.5f,0.5f,1);
	}
	private void OnLongTouchEnd () {
		GetComponent<SpriteRenderer>().color = new Color (1,1,1,1);
	}
	private void OnTouch () {
		OnLongTouchEnd();
		if(!isUpdate){
			return;
		}
		// The two story entries pass "ok" as the popup's fourth field instead of "achievement".
		if(key != "story0" && key != "story1"){
			string[] stringArray = {""+title,""+explain,"","achievement"};
			PopupInit.Instance.OnPopupUpdate(stringArray,iconPath,this.gameObject,0);
		}else{
			string[] stringArray = {""+title,""+explain,"","ok"};
			PopupInit.Instance.OnPopupUpdate(stringArray,iconPath,this.gameObject,0);
		}
	}
	private void OnBuy(){
		if(type == 4){
			// Column 4 holds the story number, which is passed on to StoryManager.
			StoryManager.Instance.ChangeStoryScene(int.Parse(DM.tableAchievement[key][4]));
			PopupInit.Instance.OnClose(false);
			SM.PlaySE(1);
		}else{
			SylaRiaFramework.App.isPostBoost = true;
			var title = DataManager.Instance.Rep(SylaRiaFramework.Server.GetBind("share_text", 1));
			var url = SylaRiaFramework.Server.GetBind("share_url", 1);
			if(PopupInit.Instance.shareType == "screenshot"){
				Intent.Share(title, url, Application.persistentDataPath + "/Img/src.png", SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/Img/src.png");
			}else if(PopupInit.Instance.shareType == "server"){
				Intent.Share(title, url, Application.persistentDataPath + "/title.png", SylaRiaFramework.Server.GetBind("facebook_url", 1), "line://msg/image/" + Application.persistentDataPath + "/title.png");
			}else if(PopupInit.Instance.shareType == "achievement"){
				// Prefers a large variant of the popup's image, e.g. "x/a.png" becomes "x/aL.png".
				// It falls back to the original path when that sprite cannot be loaded.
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
}
