/*
 * Creates and positions one item button for each entry of DM.tableItem except touchProd0, in a
 * four-column grid starting at (30, 535) with 110-unit cells. Buttons are created once and cached
 * in obj by key. Later calls to PutItemButton, such as the one ItemButton makes after each
 * purchase, only reposition the existing children.
 */
using UnityEngine;
using System.Collections.Generic;

public class TuneUpItem : MonoBehaviour {
	private DataManager DM;
	ServerManager SM;

	public GameObject ItemButton;

	/// <summary>
	/// Maps each table key to its instantiated button, so repeated layout passes reuse objects.
	/// </summary>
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
			int status = DM.itemStatus [entry.Key];
			if (!obj.ContainsKey (entry.Key)) {			// もし何も生成されていなかったら
				if (status == -1) {
					status = int.Parse (DM.TableItemAt (entry.Key) [2]);
				}
				obj.Add (entry.Key, Instantiate (ItemButton));
				obj [entry.Key].SetActive (true);
				obj [entry.Key].transform.parent = transform;
				obj [entry.Key].name = entry.Key;
			}
			// Children are matched by name: BG sits at the cell corner, while Icon, Lock and Close
			// are offset 45 into the cell and drawn nearer (z - 1, z - 2) so they stack over BG.
			foreach (Transform child in obj[entry.Key].transform) {
				GameObject childObject = child.gameObject;
				if (childObject.name == "BG") {
					childObject.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum);
					childObject.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum);
					childObject.GetComponent<CommonSetting> ().z = z;
				} else if (childObject.name == "Icon") {
					childObject.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().z = z - 1;
					string path = "PurchaseScene/TuneUpItem/TuneUpItem/" + entry.Key + ".png";
					childObject.GetComponent<SpriteSetting> ().isDynamicSprite = true;
					childObject.GetComponent<SpriteSetting> ().path = path;
				} else if (childObject.name == "Lock") {
					childObject.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().z = z - 2;
				} else if (childObject.name == "Close") {
					childObject.GetComponent<CommonSetting> ().x = x + interval_x * (num % maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().y = y + interval_y * (num / maxnum) + 45f;
					childObject.GetComponent<CommonSetting> ().z = z - 2;
				}
			}
			// num counts every listed entry, so the sixth (num 5) lands at column 1, row 1: x = 30
			// + 110 = 140, y = 535 + 110 = 645.
			num++;
		}
	}
}
