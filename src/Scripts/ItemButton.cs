/*
 * Drives one item slot in the tune-up shop, keyed by its parent's name into DataManager's item
 * table and saved state. Status 2 shows the Lock overlay, 3 and 4 show the Close overlay and
 * ignore touches, 1 gives a "buy" popup and 0 an "open" one. Update moves a slot between these
 * codes as prerequisites, tap counts or production counts are met, mirroring each change into
 * DM.itemStatus. OnTouch builds a four-string popup (title, body, extra, button type) for
 * PopupInit; OnBuy spends the cost, applies the type's effect and asks the grandparent TuneUpItem
 * to lay the buttons out again. Handlers do nothing until isUpdate is set after DM.Inited and
 * LoadData.
 */
using UnityEngine;
using System.Globalization;

public class ItemButton : MonoBehaviour {
	DataManager DM;
	private SpriteRenderer IconSR;
	private SpriteRenderer sr;
	SoundManager SM;

	string key;				// : 辞書型のキー

	public bool isUpdate;

	public string title;
	public string explain;
	public string iconPath;
	public decimal costInit;
	public int type;
	public int status;
	public int num;
	public GameObject Icon;
	public GameObject Lock;
	public GameObject Close;
	public GameObject Annotation;

	GameObject obj;

	void Start () {
		// The parent is the container TuneUpItem names after the table key, so this key indexes
		// every DM table used here.
		key = transform.parent.gameObject.name;
		DM = SMonoBehaviour<DataManager>.Instance;
		SM = SMonoBehaviour<SoundManager>.Instance;
		sr = GetComponent<SpriteRenderer> ();
		IconSR = Icon.GetComponent<SpriteRenderer>();

		isUpdate = false;
		StartCoroutine (Init ());
	}

	private System.Collections.IEnumerator Init(){
		yield return StartCoroutine (DM.Inited ());
		LoadData ();
		isUpdate = true;
	}

	void Update () {
		if (!isUpdate) {
			return;
		}
		if (type == 1) {
			// Column 8 names a prerequisite item; it counts as met when that item's column 2 is 0
			// or its saved status is 0, which moves a closed click item to locked.
			if (status == 3 && DM.TableItemAt (key) [8] != string.Empty) {
				if (int.Parse (DM.TableItemAt (DM.TableItemAt (key) [8]) [2]) == 0 || DM.itemStatus [DM.TableItemAt (key) [8]] == 0) {
					status = 2;
					DM.itemStatus [key] = 2;
					ChangeColor ();
				}
			}
			// A locked click item becomes buyable once DM.touch reaches the tap count in column 7.
			if (status == 2 && DM.touch >= decimal.Parse (DM.TableItemAt (key) [7])) {
				status = 1;
				DM.itemStatus [key] = 1;
				ChangeColor ();
			}
		}
		if (type == 2 || type == 6) {
			if (status == 2 && DM.TableItemAt (key) [8] != string.Empty) {
				if (int.Parse (DM.TableItemAt (DM.TableItemAt (key) [8]) [2]) == 0 || DM.itemStatus [DM.TableItemAt (key) [8]] == 0) {
					status = 1;
					DM.itemStatus [key] = 1;
					ChangeColor ();
					// Unlocking a type 2 or 6 item raises its annotation badge and the global flag
					// until the popup is next opened.
					DM.itemAnnotation [key] = "true";
					Global.isAnnotation = true;
				}
			}
		}
		if (type == 3) {
			// Type 3 keys carry a three-character suffix; stripping it names the production entry,
			// so "AutoProd0UP1" reads autoprodNum["AutoProd0"] and compares it with column 7.
			if (status == 2 && DM.autoprodNum [key.Substring (0, key.Length - 3)] >= int.Parse (DM.TableItemAt (key) [7])) {
				if (DM.TableItemAt (key) [8] != string.Empty) {
					if (int.Parse (DM.TableItemAt (DM.TableItemAt (key) [8]) [2]) == 0 || DM.itemStatus [DM.TableItemAt (key) [8]] == 0) {
						status = 1;
						DM.itemStatus [key] = 1;
						ChangeColor ();
					}
				} else {
					status = 1;
					DM.itemStatus [key] = 1;
					ChangeColor ();
				}
			}
			// Status 4 reopens to 0 when the full key has a positive count, while status 3 drops
			// to locked once the stripped base has any.
			if (status == 4 && DM.autoprodNum [key] > 0) {
				status = 0;
				DM.itemStatus [key] = 0;
				ChangeColor ();
			}
			if (status == 3 && DM.autoprodNum [key.Substring (0, key.Length - 3)] > 0) {
				status = 2;
				DM.itemStatus [key] = 2;
				ChangeColor ();
			}
		}
		// Overlays are recomputed every frame from the current status.
		if (status == 2) {
			Lock.SetActive (true);
			Close.SetActive (false);
		} else if (status == 3 || status == 4) {
			Lock.SetActive (false);
			Close.SetActive (true);
		} else {
			Lock.SetActive (false);
			Close.SetActive (false);
		}
		if (DM.itemAnnotation [key] == "true") {
			Annotation.SetActive (true);
		} else {
			Annotation.SetActive (false);
		}
	}

	private void LoadData(){
		title = DM.TableItemAt (key)[5];
		explain = DM.TableItemAt (key)[6];
		costInit = decimal.Parse (DM.TableItemAt (key)[3]);
		type = int.Parse (DM.TableItemAt (key)[1]);
		// きちんと値が入っていないためｱﾝﾅ相違がでるから代入
		status = DM.itemStatus [key] == -1 ? int.Parse (DM.TableItemAt (key) [2]) : DM.itemStatus [key];
		iconPath = Icon.GetComponent<SpriteSetting> ().path;
		ChangeColor ();

		num = DM.itemNum [key];
	}

	private void OnTouch(){
		// Clears the press tint before any early return.
		OnLongTouchEnd ();
		if (!isUpdate) {
			return;
		}
		// Touches are ignored until explain flag 15 is set, and between flags 15 and 16 only
		// AutoProd0UP1 responds.
		if (!SMonoBehaviour<ExplainManager>.Instance.isExplained [15]) {
			return;
		}
		if (SMonoBehaviour<ExplainManager>.Instance.isExplained [15] && !SMonoBehaviour<ExplainManager>.Instance.isExplained [16] && key != "AutoProd0UP1") {
			return;
		}
		if (status == 3 || status == 4) {
			return;
		}
		// Reloads so the popup shows the status Update may have just changed.
		LoadData ();
		string[] text = new string[4];
		switch (type) {
		case 1:		// クリック用
			if (status == 2) {
				text [0] = "?????";
				// Locked click items hide the title and show the tap count from column 7; button
				// type "false".
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\nボタンを" + DM.TableItemAt (key) [7] + "回タップで\nアンロック";
				text [2] = string.Empty;
				text [3] = "false";
			} else {
				text [0] = title;
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + explain;
				text [2] = string.Empty;
				text [3] = "buy";
			}
			break;
		case 2:		// ステータスUP用
			if (status == 2) {
				text [0] = "?????";
				// Shows the prerequisite item's name from its column 5.
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + DM.TableItemAt (DM.TableItemAt (key)[8]) [5] + "購入でアンロック";
				text [2] = string.Empty;
				text [3] = "false";
			} else {
				text [0] = title;
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + explain;
				text [2] = string.Empty;
				text [3] = "buy";
			}
			break;
		case 3:		// アイテム用　
			if (SMonoBehaviour<ExplainManager>.Instance.isExplained [15] && !SMonoBehaviour<ExplainManager>.Instance.isExplained [16]) {
				SMonoBehaviour<ExplainManager>.Instance.Explain (16);
			}
			if (status == 2) {
				text [0] = "?????";
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + DM.TableItemAt (key) [9] + DM.TableItemAt (key)[7] + "個でアンロック";
				text [2] = string.Empty;
				text [3] = "false";
			} else {
				text [0] = title;
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + explain;
				text [2] = string.Empty;
				text [3] = "buy";
			}
			break;
		case 4:		// 消費アイテム用
			text [0] = title;
			text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n所持数:" + num.ToString ("G") + "\n" + explain;
			text [2] = string.Empty;
			text [3] = "buy";
			break;
		case 5:		// 消費アイテム用（SAN値回復）
			text [0] = title;
			text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + explain;
			text [2] = string.Empty;
			text [3] = "buy";
			break;
		case 6:		// ステータスUP（花火）用
			text [0] = title;
			text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n" + explain;
			text [2] = string.Empty;
			text [3] = "buy";
			break;
		}
		// Status 0 replaces whatever the switch built: a free item other than types 1 and 6 takes
		// its name, cost and description from the production table, the name being the text of
		// column 1 before the first '|'.
		if (status == 0) {
			if (costInit == 0 && type != 1 && type != 6) {
				text [0] = DM.TableProdAt (key) [1].Split ("|" [0])[0];
				costInit = decimal.Parse (DM.TableProdAt (key) [3]);
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n解放済み\n" + DM.TableProdAt (key) [2];
			} else {
				text [0] = title;
				text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n解放済み";
			}
			text [2] = string.Empty;
			text [3] = "open";
		}

		SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate(text, iconPath, gameObject,status);

		// Opening the popup clears the badge and the global annotation flag.
		if (DM.itemAnnotation [key] == "true") {
			Annotation.SetActive (false);
			DM.itemAnnotation [key] = "false";
			Global.isAnnotation = false;
		}
	}

	private void ChangeColor(){
		// Statuses 1 to 4 paint the icon black; 0 and any other value show it in full color.
		if (status == 1 || status == 2 || status == 3 || status == 4) {
			IconSR.color = new Color (0f, 0f, 0f, 1f);
		} else {
			IconSR.color = new Color (1f, 1f, 1f, 1f);
		}
	}
	private void OnLongTouch(){
		sr.color = new Color (0.5f, 0.5f, 0.5f, 1f);
	}
	private void OnLongTouchEnd(){
		sr.color = new Color (1f, 1f, 1f, 1f);
	}

	private void OnBuy(){
		if (!isUpdate) {
			return;
		}
		// An already open item just closes the popup.
		if (status == 0) {
			SMonoBehaviour<PopupInit>.Instance.OnClose (false);
			return;
		}
		// Too little DM.Prod shakes the popup and changes nothing.
		if (DM.Prod < costInit) {
			SMonoBehaviour<PopupInit>.Instance.OnShake ();
			return;
		}
		DM.SetSubProd (costInit, false);
		//解禁がやべーなら実績も解禁しちゃった方が早いのでｱﾝﾛｯｸ
		if (DM.achievement.ContainsKey (key)) {
			if (DM.achievement [key] == 0) {
				DM.achievement [key] = 1;
			}
		} else {
			Debug.Log ("このアイテムに対応するAchievementはないよ");
		}
		//タイプによって処理変更
		switch (type) {
		case 1:		// クリック用
			DM.itemStatus [key] = 0;
			DM.itemNum [key] = 1;
			DM.TouchprodName = key;
			DM.touchLevel++;
			SMonoBehaviour<PopupInit>.Instance.OnClose (false);
			break;
		case 2:		// ステータスUP用
			DM.itemStatus [key] = 0;
			DM.itemNum [key] = 1;
			// Sets the weapon limit for the stripped base key from column 4.
			DM.weaponLimit[key.Substring(0,key.Length-3)] = int.Parse (DM.TableItemAt (key)[4]);
			SMonoBehaviour<PopupInit>.Instance.OnClose (false);
			break;
		case 3:		// アイテム用
			DM.itemStatus [key] = 0;
			DM.itemNum [key] = 1;
			DM.autoprodStatus [key.Substring (0, key.Length - 3)]--;
			// Column 4 is the target speed; dividing by the current speed and multiplying back
			// sets autoprodSpeed to exactly that value, e.g. current 2 and column 4 of 0.5 give
			// factor 0.25 and speed 0.5.
			decimal target = decimal.Parse (DM.TableItemAt (key) [4], CultureInfo.InvariantCulture) / DM.autoprodSpeed [key.Substring (0, key.Length - 3)];
			DM.autoprodSpeed [key.Substring (0, key.Length - 3)] *= target;
			DM.ResetSpeed ();
			if (SMonoBehaviour<ExplainManager>.Instance.isExplained [16] && !SMonoBehaviour<ExplainManager>.Instance.isExplained [17]) {
				SMonoBehaviour<PopupInit>.Instance.OnClose (false);
				SMonoBehaviour<ExplainManager>.Instance.Explain (17);
			}
			break;
		case 4:		// 消費アイテム用
			// Consumables add to the owned count and refresh the popup in place rather than
			// closing it.
			DM.itemNum[key]++;
			LoadData ();
			string[] text = new string[4];
			text [0] = title;
			text [1] = "必要コスト:" + costInit.ToString ("N0") + "\n所持数:" + num.ToString("G") + "\n" + explain;
			text [2] = string.Empty;
			text [3] = "buy";
			SMonoBehaviour<PopupInit>.Instance.OnPopupUpdate (text, iconPath, gameObject);		
			break;
		case 5:		// 消費アイテム用（SAN値回復）
			// Type 5 adds energy from column 4 and leaves status and count unchanged.
			DM.SetAddEnergy(float.Parse(DM.TableItemAt(key) [4], CultureInfo.InvariantCulture));
			break;
		case 6:		// ステータスUP用
			DM.itemStatus [key] = 0;
			SMonoBehaviour<PopupInit>.Instance.OnClose (false);
			// Switches the story scene to the index in column 9.
			SMonoBehaviour<StoryManager>.Instance.ChangeStoryScene (int.Parse (DM.TableItemAt (key) [9]));
			break;
		}
		LoadData ();
		SM.PlaySE (1);
		// After any purchase the grandparent TuneUpItem repositions every item button.
		transform.parent.transform.parent.GetComponent<TuneUpItem> ().PutItemButton ();

		SMonoBehaviour<PopupInit>.Instance.OnClose (false);
	}
}
