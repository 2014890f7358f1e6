/*
 * Clones the prefab directories[num], renames the clone and activates it; at Start, prefab 0
 * becomes "ProdScene".
 */
using UnityEngine;

public class SceneCreator : SMonoBehaviour<SceneCreator> {
	public GameObject[] directories;		// シーンの中身（非アクティブのプレハブ）

	void Start () {
		DontDestroyOnLoad (gameObject);
		CreateDirectories ("ProdScene", 0);
	}

	public void CreateDirectories (string name, int num) {
		GameObject obj = Instantiate (directories [num]);
		obj.name = name;
		obj.SetActive (true);
	}
}
