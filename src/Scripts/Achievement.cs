using UnityEngine;
using System.Collections.Generic;

public class Achievement : MonoBehaviour {
	private DataManager DM;
	CommonSetting CS;

	private bool isUpdate;
	public GameObject button;
	public GameObject icon;

	GameObject[] folder;
	public int achieved;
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
		int count2 = 0;
		int count3 = 0;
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
			count2 = int.Parse (DM.tableAchievement [entry.Key][3]);
			if (count2 != oldType && count2 != 0) {
				oldType = count2;
				y += ((count3-1) / maxnum) * interval_y + 110;
				count3 = 1;
			} else {
				count3++;
			}
			GameObject obj2 = Instantiate(icon);
			obj2.transform.parent = folder[num].transform;
			obj2.name = entry.Key;
			obj2.GetComponent<CommonSetting>().x = x + interval_x * ((count3-1) % maxnum) + 45f;
			obj2.GetComponent<CommonSetting>().y = y + interval_y * ((count3-1) / maxnum) + 45f;
			obj2.GetComponent<CommonSetting>().z = z - 1;
			string path = "PurchaseScene/TuneUpItem/TuneUpItem/" + obj2.name + ".png";
			if (count2 == 0) {
				path = "ProdScene/EnemyManager/" + obj2.name + ".png";
			}
			obj2.GetComponent<SpriteSetting> ().isDynamicSprite = true;
			obj2.GetComponent<SpriteSetting> ().path = path;
			obj2.SetActive (true);
			GameObject obj = Instantiate(button);
			obj.transform.parent = folder[num].transform;
			obj.name = "AchieveButton";
			obj.GetComponent<CommonSetting>().x = x + interval_x * ((count3-1) % maxnum);
			obj.GetComponent<CommonSetting>().y = y + interval_y * ((count3-1) / maxnum);
			obj.GetComponent<CommonSetting>().z = z;
			obj.GetComponent<AchievementButton> ().Icon = obj2;
			obj.SetActive(true);
			num++;
		}
		oldPutCnt = num;
	}
}
