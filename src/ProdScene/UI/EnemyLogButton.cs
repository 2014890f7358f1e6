/*
 * Displays one slot of the enemy log kept in DataManager, chosen by num. Every frame it reloads
 * the enemy name at that index and shows the enemy's icon and the number of people it destroyed. A
 * tap opens a popup with the enemy's description. An empty name leaves the slot blank and ignores
 * taps.
 */
using UnityEngine;

public class EnemyLogButton : MonoBehaviour {
	DataManager DM;
	private SpriteRenderer sr;
	private SpriteRenderer bgSR;
	SoundManager SM;
	private TextMesh tm;
	private float damage;
	private string status;
	private string key = "";
	private string title;
	public string explain;
	public int num;
	private GameObject obj;

	// Use this for initialization
	void Start () {
		DM = DataManager.Instance;
		SM = SoundManager.Instance;
		// Start needs children named "Icon" and "LogMes"; any other children are ignored.
		foreach(Transform child in transform){
			if(child.gameObject.name == "Icon"){
				sr = child.GetComponent<SpriteRenderer>();
			}else if(child.gameObject.name == "LogMes"){
				tm = child.GetComponent<TextMesh>();
			}
		}
		sr.sprite = null;
		bgSR = GetComponent<SpriteRenderer>();
		tm.text = "";
	}
	void Update () {
		if(!UpdateLog()){
			return;
		}
	}
	
	private void OnLongTouch () {
		bgSR.color = new Color (0.5f,0.5f,0.5f,1);
	}
	private void OnLongTouchEnd () {
		bgSR.color = new Color (1,1,1,1);
	}
	private void OnTouch () {
		OnLongTouchEnd();
		if(key == ""){
			return;
		}
		status = DM.enemyStatusLog[num];
		damage = DM.enemyDamageLog[num];
		Debug.Log(key);
		title = DM.TableEnemyAt(key)[2];
		explain = DM.TableEnemyAt(key)[3];
		// Column 7 is split on spaces, and its second token is parsed as a decimal percentage.
		string[] stringArray = {title,"説明:"+explain+"\n最大で生贄の"+decimal.Parse(DM.TableEnemyAt(key)[7].Split(" "[0])[1])+"%を削る\n","","false"};
		string path = "ProdScene/EnemyManager/" + key + ".png";
		PopupInit.Instance.OnPopupUpdate(stringArray,path,this.gameObject,0);
	}

	public bool UpdateLog(){
		key = DM.enemyNameLog[num];
		if(key == ""){
			return false;
		}
		string iconPath = "ProdScene/EnemyManager/" + key + ".png";
		sr.sprite = SylaRiaFramework.Util.GetSprite(iconPath,SylaRiaFramework.Util.center);
		if(DM.enemyDestroyLog[num] <= 0){
			tm.text = "被害なし";
		}else{
			// Divides by 10,000 up to four times and keeps the last unit suffix. For example,
			// 123,456,789 becomes 1.2345 with 億 and prints "-1億人", because N0 rounds to whole
			// numbers.
			decimal div = DM.enemyDestroyLog[num];
			string ratio = "";
			if(div >= 10000){
				div = div / 10000;
				ratio = "万";
			}
			if(div >= 10000){
				div = div / 10000;
				ratio = "億";
			}
			if(div >= 10000){
				div = div / 10000;
				ratio = "兆";
			}
			if(div >= 10000){
				div = div / 10000;
				ratio = "京";
			}
			tm.text = "-" + div.ToString("N0") + ratio + "人";
		}
		return true;
	}
}
