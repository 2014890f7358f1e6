/*
 * Handles one weapon purchase button keyed by its parent's name into DataManager's weapon table.
 * Init waits for DM.Inited, loads table and saved values, then enables Update, which rewrites the
 * count and limit text every frame. OnTouch opens a buy popup, and OnBuy spends DM.Prod,
 * increments the count and saves it back. The static isFirstBuy, shared by every instance and read
 * by the share and review buttons, turns true after the first WeaponAA purchase or once explain
 * flag 10 or 11 is set.
 */
using UnityEngine;
using System.Globalization;

public class WeaponButton : MonoBehaviour {
	private DataManager DM;
	SoundManager SM;
	ExplainManager EM;
	private SpriteRenderer SR;

	public string key;

	public string 	title;
	public string 	explain; 
	public GameObject weapon;
	public GameObject[] weaponText;
	string iconPath;
	public decimal 	costInit;
	public decimal  costUP;
	public int 		weaponStatus;
	public int 		weaponNum;
	public int 		weaponLimit;
	bool			isUpdate;

	public static bool isFirstBuy = false;

	private decimal cost;
	string[] mes;
	TextMesh[] TM;

	GameObject obj;

	void Start () {
		key = transform.parent.gameObject.name;
		DM = SMonoBehaviour<DataManager>.Instance;
		EM = SMonoBehaviour<ExplainManager>.Instance;
		SM = SMonoBehaviour<SoundManager>.Instance;
		SR = GetComponent<SpriteRenderer> ();

		StartCoroutine (Init ());

		mes = new string[2];
		TM = new TextMesh[] {
			weaponText [0].GetComponent<TextMesh> (),
			weaponText [1].GetComponent<TextMesh> ()
		};
	}

	void Update (){
		if (!isUpdate) {
			return;
		}
		mes [0] = "×" + DM.weaponNum [key].ToString ("G") + "\n";
		// A stored limit of 0 means none was set, so column 5 of the table gives the default.
		mes [1] = "最大:"+ (DM.weaponLimit [key] == 0 ? int.Parse(DM.TableWeaponAt (key) [5]) : DM.weaponLimit [key]).ToString("G") + "個\n";
		TM [0].text = mes [0];
		TM [1].text = mes [1];
	}

	private System.Collections.IEnumerator Init(){
		yield return StartCoroutine (DM.Inited ());

		iconPath = weapon.GetComponent<SpriteSetting> ().path;

		LoadData();
		isUpdate = true;

		if (EM.isExplained[10] ||EM.isExplained[11]) {
			isFirstBuy = true;
		}
	}

	private void LoadData (){
		title = DM.TableWeaponAt (key) [1];
		explain = DM.TableWeaponAt (key) [2];
		costInit = decimal.Parse (DM.TableWeaponAt (key) [3]);
		costUP = decimal.Parse (DM.TableWeaponAt (key) [4], CultureInfo.InvariantCulture);

		weaponStatus = DM.weaponStatus [key];
		weaponNum = DM.weaponNum [key];
		weaponLimit = DM.weaponLimit [key] == 0 ? int.Parse (DM.TableWeaponAt (key) [5]) : DM.weaponLimit [key];
		// Cost grows geometrically with the owned count: initial 100, costUP 1.15 and 2 owned give
		// 100 × 1.15² = 132.25.
		cost = costInit * (decimal)Mathf.Pow ((float)costUP, weaponNum);
	}

	private void SaveData (){
		DM.weaponStatus [key] = weaponStatus;
		DM.weaponNum [key] = weaponNum;
		DM.weaponLimit [key] = weaponLimit;
	}

	private void OnLongTouch(){
		SR.color = new Color (0.5f, 0.5f, 0.5f, 1f);
	}
	private void OnLongTouchEnd(){
		SR.color = new Color (1f, 1f, 1f, 1f);
	}

	private void OnTouch(){
		OnLongTouchEnd ();
		if (!isUpdate) {
			return;
		}
		// Before isFirstBuy only WeaponAA responds, and touches are blocked while flag 15 is set
		// without 17.
		if (!isFirstBuy && key != "WeaponAA") {
			return;
		}
		if (EM.isExplained [15] && !EM.isExplained [17]) {
			return;
		}
		LoadData ();

		string str = string.Empty;
		str += "必要コスト:" + cost.ToString ("N0") + "\n";
		str += "個数:" + weaponNum.ToString ("G") + "\n";
		str += "所持制限:" + weaponLimit.ToString ("G") + "\n";
		str += explain;
		string[] text = {
			title,											// 0 : タイトル               
			str,	// 1 : 説明
			string.Empty,									// 2 : さらに詳しい情報
			"buy"	 										// ボタンのタイプ
		};

		SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		if (key == "WeaponAA" && !isFirstBuy) {
			EM.Explain (9);
		}
	}

	private void OnBuy(){
		if (!isUpdate) {
			return;
		}
		string str = string.Empty;
		// At the limit the popup shakes and nothing is spent.
		if (weaponNum >= weaponLimit) {
			Debug.Log ("保持制限に引っ掛かっています");
			str = "制限に引っ掛かっています";
			SMonoBehaviour<PopupInit>.Instance.OnShake ();
			return;
		} else if (DM.Prod >= cost) {
			DM.SetSubProd (cost, false);
			weaponNum++;
			// SaveData writes the new count back before LoadData recomputes the price of the next
			// unit.
			SaveData ();
		} else if (DM.Prod < cost) {
			SMonoBehaviour<PopupInit>.Instance.OnShake ();
			return;
		}

		LoadData ();
		string str2 = string.Empty;
		str2 += "必要コスト:" + cost.ToString ("N0") + "\n";
		str2 += "個数:" + weaponNum.ToString ("G") + "\n";
		str2 += "保持制限:" + weaponLimit.ToString ("G") + "\n";
		str2 += explain;
		string[] text = {
			title,											// 0 : タイトル               
			str2,	// 1 : 説明
			str,									// 2 : さらに詳しい情報
			"buy"	 										// ボタンのタイプ
		};
		SM.PlaySE (1);

		SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);
		// The first WeaponAA purchase closes the popup, calls Explain with 10 and unlocks every
		// other button.
		if (key == "WeaponAA" && !isFirstBuy) {
			SMonoBehaviour<PopupInit>.Instance.OnClose (false);
			EM.Explain (10);
			isFirstBuy = true;
		}
	}
}
