// Stand-in for the game server's client: keeps the user's User.chip where the server would, a file in persistentDataPath.
using System.Collections;
using System.IO;
using UnityEngine;

public class ServerManager : SMonoBehaviour<ServerManager> {
	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public IEnumerator LocalToServer (bool isForce) {
		File.WriteAllText (Application.persistentDataPath + "/chip", "" + SylaRiaFramework.User.chip);
		Debug.Log ("Server: chip " + SylaRiaFramework.User.chip);
		yield break;
	}
}
