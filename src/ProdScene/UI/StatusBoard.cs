/*
 * Each frame writes DataManager statistics, one per line, to this object's TextMesh. Two-parameter
 * mode adds a leading blank line, giving ten lines instead of nine, and ends with enemyDamage
 * rather than enemyDestroy.
 */
using UnityEngine;

public class StatusBoard : MonoBehaviour {
	DataManager DM;
	TextMesh TM;
	void Start () {
		DM = DataManager.Instance;
		TM = GetComponent<TextMesh>();
	}
	void Update () {
		string st = "";
		if(Global.isTwoParamater){
			st += "\n";
			// N1 keeps one decimal with group separators: 1234.56 shows as "1,234.6" under an
			// English culture.
			st += ""+DM.sumprod.ToString("N1")	+"\n";
			st += ""+DM.maxprod.ToString("N1") 	+"\n";
			st += ""+DM.firstProdTime 			+"\n";
			st += ""+DM.touchSumProd.ToString("N1")+"\n";
			st += ""+DM.touch.ToString("G")			+"\n";
			st += ""+DM.enemyEncount.ToString("G")	+"\n";
			st += ""+DM.enemyBreakOnApp.ToString("G")	+"\n";
			st += ""+DM.enemyBreakOnBack.ToString("G")+"\n";
			st += ""+DM.enemyDamage.ToString("N1")		+"\n";
		}else{
			st += ""+DM.sumprod.ToString("N1")+"\n";
			st += ""+DM.maxprod.ToString("N1")+"\n";
			st += ""+DM.firstProdTime+"\n";
			st += ""+DM.touchSumProd.ToString("N1")+"\n";
			st += ""+DM.touch.ToString("G")+"\n";
			st += ""+DM.enemyEncount.ToString("G")+"\n";
			st += ""+DM.enemyBreakOnApp.ToString("G")+"\n";
			st += ""+DM.enemyBreakOnBack.ToString("G")+"\n";
			st += ""+DM.enemyDestroy.ToString("N1")+"\n";
		}
		// A missing TextMesh is fetched here, and the text shows from the next frame.
		if(TM == null)TM = GetComponent<TextMesh>();
		else TM.text = st;
	}
}
