/*
 * Each frame writes entries 2 to 10 of the "StatusBoard" table in DataManager.tableSomething to
 * this object's TextMesh, one per line. Two-parameter mode adds a first line built from tensei and
 * entry 1. That gives ten lines in that mode and nine otherwise, the same counts StatusBoard
 * writes in each mode.
 */
using UnityEngine;

public class StatusLeftBoard : MonoBehaviour {
	DataManager DM;
	void Start () {
		DM = DataManager.Instance;
	}
	void Update () {
		if(Global.isTwoParamater){
			string st = "";
			// tensei and entry 1 are joined with no separator, so tensei 3 and entry "X" give
			// "3X".
			st =""+ DM.tensei + DM.tableSomething["StatusBoard"][1]	+"\n";
			st += "" + DM.tableSomething["StatusBoard"][2] 	+"\n";
			st += "" + DM.tableSomething["StatusBoard"][3] 	+"\n";
			st += "" + DM.tableSomething["StatusBoard"][4] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][5] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][6] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][7] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][8] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][9] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][10] +"\n";
			GetComponent<TextMesh>().text = st;
		}else{
			string st = "";
			st += "" + DM.tableSomething["StatusBoard"][2] 	+"\n";
			st += "" + DM.tableSomething["StatusBoard"][3] 	+"\n";
			st += "" + DM.tableSomething["StatusBoard"][4] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][5] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][6] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][7] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][8] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][9] +"\n";
			st += "" + DM.tableSomething["StatusBoard"][10] +"\n";
			GetComponent<TextMesh>().text = st;
		}
	}
}
