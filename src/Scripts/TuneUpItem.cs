using UnityEngine;
using System.Collections.Generic;

public class TuneUpItem : MonoBehaviour {
	private DataManager DM;
	ServerManager SM;

	public GameObject ItemButton;

	Dictionary<string,GameObject> obj;

	void Start() {
		DM = DataManager.Instance;
		SM = ServerManager.Instance;
		obj = new Dictionary<string, GameObject> ();
		StartCoroutine (Init ());
	}

	private System.Collections.IEnumerator Init(){
		yield return StartCoroutine (DM.Inited ());
		PutItemButton ();
	}

	public void PutItemButton(){
		float x = 30f;													// 区切りのためここをいじること
		float y = 535f;
		float interval_x = 110f;		// ボタンのx幅
		float interval_y = 110f;		// ボタンのy幅
		float z = -10f;
		int maxnum = 4;
		int num = 0;
		foreach (KeyValuePair<string, string[]> entry in DM.tableItem) {
			if (entry.Key == "touchProd0") {
				continue;
			}
			int num2 = DM.itemStatus [entry.Key];
			if (!obj.ContainsKey (entry.Key)) {			// もし何も生成されていなかったら
				if (num2 == -1) {
					num2 = int.Parse (DM.TableItemAt (entry.Key) [2]);
				}
				obj.Add (entry.Key, Instantiate (ItemButton));
				obj [entry.Key].SetActive (true);
				obj [entry.Key].transform.parent = transform;
				obj [entry.Key].name = entry.Key;
			} else {
			}
			foreach (Transform child in obj[entry.Key].transform) {
				GameObject wcild = child.gameObject;
				if (wcild.name == "BG") {
					wcild.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum);
					wcild.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum);
					wcild.GetComponent<CommonSetting> ().z = z;
				} else if (wcild.name == "Icon") {
					wcild.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().z = z - 1;
					string path = "PurchaseScene/TuneUpItem/TuneUpItem/" + entry.Key + ".png";
					wcild.GetComponent<SpriteSetting> ().isDynamicSprite = true;
					wcild.GetComponent<SpriteSetting> ().path = path;
				} else if (wcild.name == "Lock") {
					wcild.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().z = z - 2;
				} else if (wcild.name == "Close") {
					wcild.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					wcild.GetComponent<CommonSetting> ().z = z - 2;
				}
			}
			num++;
		}
	}
}
