/*
 * Loads six comma-separated tables from streamingAssetsPath/Table and builds player state for each
 * table key with a default value. It then lays save.json over both itself and ExplainManager.
 * Start does all of this in one call and sets isLoadedAll last, so code that waits on that flag or
 * on Inited sees the tables, the state and the speed together. Speed is worked out again from the
 * loaded counts rather than taken from the save.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

public class DataManager : SMonoBehaviour<DataManager> {
	public bool isLoadedAll;

	// テーブル（各行の配列は0番目がキー）
	public Dictionary<string, string[]> tableAchievement;
	public Dictionary<string, string[]> tableItem;
	public Dictionary<string, string[]> tableSomething;
	private Dictionary<string, string[]> tableWeapon;
	private Dictionary<string, string[]> tableProd;
	private Dictionary<string, string[]> tableEnemy;

	// プレイヤーの進行（save.jsonで上書き）
	public decimal Prod;
	public float energy;			// SAN値
	public decimal speed;			// 自動生産スピードの合計
	public decimal sumprod;
	public decimal maxprod;
	public string firstProdTime = "";
	public decimal touchSumProd;
	public decimal touch;
	public int enemyEncount;
	public int enemyBreakOnApp;
	public int enemyBreakOnBack;
	public decimal enemyDamage;
	public decimal enemyDestroy;
	public int tensei;
	public float boost;
	public string TouchprodName = "touchProd0";
	public int touchLevel;
	public Dictionary<string, int> achievement;
	public Dictionary<string, int> itemStatus;
	public Dictionary<string, int> itemNum;
	public Dictionary<string, string> itemAnnotation;
	public Dictionary<string, int> weaponNum;
	public Dictionary<string, int> weaponStatus;
	public Dictionary<string, int> weaponLimit;
	public Dictionary<string, int> autoprodNum;
	public Dictionary<string, int> autoprodStatus;
	public Dictionary<string, decimal> autoprodSpeed;
	public string[] enemyNameLog = { "", "", "", "", "" };
	public string[] enemyStatusLog = { "", "", "", "", "" };
	public float[] enemyDamageLog = new float[5];
	public decimal[] enemyDestroyLog = new decimal[5];

	void Start () {
		DontDestroyOnLoad (gameObject);
		tableAchievement = LoadTable ("Achievement");
		tableItem = LoadTable ("Item");
		tableSomething = LoadTable ("Something");
		tableWeapon = LoadTable ("Weapon");
		tableProd = LoadTable ("Prod");
		tableEnemy = LoadTable ("Enemy");

		// Every key of the table gets its default here, before the save is read. Json.NET fills
		// existing dictionaries in place, so keys in the save overwrite their defaults and the
		// other keys keep theirs.
		achievement = State (tableAchievement, row => 0);
		itemStatus = State (tableItem, row => -1);		// -1 : テーブルの初期値を使う
		itemNum = State (tableItem, row => 0);
		itemAnnotation = State (tableItem, row => "false");
		weaponNum = State (tableWeapon, row => 0);
		weaponStatus = State (tableWeapon, row => 0);
		weaponLimit = State (tableWeapon, row => 0);
		autoprodNum = State (tableProd, row => 0);
		autoprodStatus = State (tableProd, row => 0);
		// InvariantCulture keeps a "1.5" in column 4 at 1.5 even on a device whose culture uses a
		// decimal comma.
		autoprodSpeed = State (tableProd, row => decimal.Parse (row [4], CultureInfo.InvariantCulture));
		ExplainManager EM = SMonoBehaviour<ExplainManager>.Instance;
		// One flag per column of the Explain row, with the key column counted. It is made before
		// the save is read so that a saved isExplained can replace it.
		EM.isExplained = new bool[tableSomething ["Explain"].Length];

		string path = Application.persistentDataPath + "/save.json";
		if (File.Exists (path)) {
			string save = File.ReadAllText (path);
			JsonConvert.PopulateObject (save, this);
			// The same JSON goes to both objects, and by Json.NET's default each one ignores the
			// members it lacks.
			JsonConvert.PopulateObject (save, EM);
		}
		// Runs after the save so that speed follows the saved counts and speeds: six AutoProd0 at
		// speed 3 give 18.
		ResetSpeed ();
		isLoadedAll = true;
	}

	/// <summary>
	/// Skips blank lines and lines that start with #, splits on every comma with no quoting, and
	/// keys each row by column 0. A repeated key keeps the later row.
	/// </summary>
	private Dictionary<string, string[]> LoadTable (string name) {
		Dictionary<string, string[]> table = new Dictionary<string, string[]> ();
		foreach (string line in File.ReadAllLines (Application.streamingAssetsPath + "/Table/" + name + ".csv")) {
			if (line != string.Empty && !line.StartsWith ("#")) {
				string[] row = line.Split (',');
				table [row [0]] = row;
			}
		}
		return table;
	}

	private Dictionary<string, T> State<T> (Dictionary<string, string[]> table, Func<string[], T> first) {
		Dictionary<string, T> state = new Dictionary<string, T> ();
		foreach (KeyValuePair<string, string[]> entry in table) {
			state [entry.Key] = first (entry.Value);
		}
		return state;
	}

	public IEnumerator Inited () {
		while (!isLoadedAll) {
			yield return null;
		}
	}

	public string[] TableItemAt (string key) { return tableItem [key]; }
	public string[] TableWeaponAt (string key) { return tableWeapon [key]; }
	public string[] TableProdAt (string key) { return tableProd [key]; }
	public string[] TableEnemyAt (string key) { return tableEnemy [key]; }

	public void SetSubProd (decimal cost, bool isDamage) {
		Prod -= cost;
	}

	public void SetAddEnergy (float value) {
		energy += value;
	}

	/// <summary>
	/// Sums count times speed over each production key. A key in autoprodNum that autoprodSpeed
	/// lacks throws.
	/// </summary>
	public void ResetSpeed () {
		speed = 0;
		foreach (KeyValuePair<string, int> entry in autoprodNum) {
			speed += entry.Value * autoprodSpeed [entry.Key];
		}
	}

	/// <summary>
	/// N0 rounds to a whole number and uses the current culture's group separator, so 12345.6 gives
	/// "12,346" in English cultures.
	/// </summary>
	public string Rep (string text) {
		return text.Replace ("{sumprod}", sumprod.ToString ("N0"));
	}
}
