/*
 * Explain(n) marks tutorial step n done and shows the n-th "Explain" table text in this object's
 * TextMesh; the object is kept across level loads.
 */
using UnityEngine;

public class ExplainManager : SMonoBehaviour<ExplainManager> {
	public bool[] isExplained;		// チュートリアルの済んだステップ（DataManagerがsave.jsonから読む）

	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public void Explain (int n) {
		isExplained [n] = true;
		GetComponent<TextMesh> ().text = DataManager.Instance.tableSomething ["Explain"] [n];
	}
}
