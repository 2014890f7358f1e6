/*
 * Builds a grid of achievement buttons, one for each entry of DM.achievement whose value is
 * nonzero. Start takes the DataManager singleton and this object's CommonSetting, then a coroutine
 * polls every 0.1 s until DM.isLoadedAll, counts the unlocked entries and sizes folder to the
 * whole dictionary. Update recounts every frame and calls PutOn again only when that count
 * changes. PutOn places an icon and a button under a new container for each unlocked entry, named
 * after its key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement : MonoBehaviour {
	private DataManager DM;
	CommonSetting CS;

	private bool isUpdate;
	public GameObject button;
	public GameObject icon;

	/// <summary>
	/// One container per placed achievement, indexed in placement order; sized to the full
	/// dictionary so every entry fits even if all are unlocked.
	/// </summary>
	GameObject[] folder;
	public int achieved;
	/// <summary>
	/// Number of containers placed by the previous PutOn; indexes below it are destroyed before
	/// being refilled.
	/// </summary>
	int oldPutCnt;
	int oldType;

	void Start () {
		DM = SMonoBehaviour<DataManager>.Instance;
		CS = GetComponent<CommonSetting> ();
		StartCoroutine (Init ());
	}

	private System.Collections.IEnumerator Init(){
		while (!DM.isLoadedAll) {
			yield return new WaitForSeconds (0.1f);
		}
		int cnt = 0;
		foreach (KeyValuePair<string, int> entry in DM.achievement) {
			if (entry.Value == 0) {
				continue;
			}
			cnt++;
		}
		isUpdate = true;
		achieved = cnt;
		folder = new GameObject[DM.achievement.Count];
		PutOn ();
	}

	void Update () {
		if (!isUpdate) {
			return;
		}
		int cnt = 0;
		foreach (KeyValuePair<string, int> entry in DM.achievement) {
			if (entry.Value == 0) {
				continue;
			}
			cnt++;
		}
		// Only the count is compared, so an entry changing from one nonzero value to another does
		// not trigger a rebuild.
		if (achieved != cnt) {
			achieved = cnt;
			PutOn ();
		}
	}

	private void PutOn(){
		// ボタンの左下が基準に成る
		float x =30f;													// 区切りのためここをいじること
		float y = CS.y;
		float z = -10f;
		int maxnum = 4;
		float interval_x = 110f;		// ボタンのx幅
		float interval_y = 110f;		// ボタンのy幅
		int num = 0;
		int count = -1;
		int type = 0;
		int countInType = 0;
		oldType = 0;
		foreach (KeyValuePair<string, int> entry in DM.achievement) {
			count++;
			if (entry.Value == 0) {
				continue;
			}
			if (oldPutCnt > num) {
				Destroy(folder[num]);
			}
			folder[num] = new GameObject ();
			folder[num].transform.parent = gameObject.transform;
			folder[num].name = entry.Key;
			// Column 3 of the achievement table groups entries; a new nonzero type starts a new
			// block below the previous one.
			type = int.Parse (DM.tableAchievement [entry.Key][3]);
			if (type != oldType && type != 0) {
				oldType = type;
				// Skips the rows the previous group used plus one: countInType 5 with maxnum 4
				// gives (5-1)/4 = 1, so y rises by 110 + 110 = 220, and the new group restarts at
				// column 0.
				y += ((countInType-1) / maxnum) * interval_y + interval_y;
				countInType = 1;
			} else {
				countInType++;
			}
			GameObject iconObj = Instantiate(icon);
			iconObj.transform.parent = folder[num].transform;
			iconObj.name = entry.Key;
			// The icon sits 45 units into the button's cell and one step nearer in z, so it draws
			// over the button.
			iconObj.GetComponent<CommonSetting>().x = x + interval_x * ((countInType-1) % maxnum) + 45f;
			iconObj.GetComponent<CommonSetting>().y = y + interval_y * ((countInType-1) / maxnum) + 45f;
			iconObj.GetComponent<CommonSetting>().z = z - 1;
			string path = "PurchaseScene/TuneUpItem/TuneUpItem/" + iconObj.name + ".png";
			if (type == 0) {
				path = "ProdScene/EnemyManager/" + iconObj.name + ".png";
			}
			iconObj.GetComponent<SpriteSetting> ().isDynamicSprite = true;
			iconObj.GetComponent<SpriteSetting> ().path = path;
			iconObj.SetActive (true);
			GameObject buttonObj = Instantiate(button);
			buttonObj.transform.parent = folder[num].transform;
			buttonObj.name = "AchieveButton";
			buttonObj.GetComponent<CommonSetting>().x = x + interval_x * ((countInType-1) % maxnum);
			buttonObj.GetComponent<CommonSetting>().y = y + interval_y * ((countInType-1) / maxnum);
			buttonObj.GetComponent<CommonSetting>().z = z;
			buttonObj.GetComponent<AchievementButton> ().Icon = iconObj;
			buttonObj.SetActive(true);
			num++;
		}
		oldPutCnt = num;
	}
}
