/*
 * A touch plays sound effect 0, loads the Main scene and sets isTransMain. The object outlives the
 * load, and once Main is active, Update starts BGM 0, creates the ProdScene directories and ends
 * the story. A long touch dims the sprite to half brightness until it is released.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {
	SpriteRenderer SR;
	SoundManager SM;
	private bool isTransMain;
	// Use this for initialization
	void Start () {
		SR = GetComponent<SpriteRenderer>();
		SM = SoundManager.Instance;

		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(!isTransMain){
			return;
		}
		if(Application.loadedLevelName == "Main"){
			SoundManager.Instance.PlayBGM(0);
			SceneCreator.Instance.CreateDirectories("ProdScene",0);
			StoryManager.Instance.OnEndStory();
		}
	}
	
	private void OnTouch(){
		Debug.Log("SkipButtonタッチしました");
		SoundManager.Instance.PlaySE(0);
		Application.LoadLevel ("Main");
		isTransMain = true;
	}
	private void OnLongTouch () {
		SR.color = new Color (0.5f,0.5f,0.5f,1);
	}
	private void OnLongTouchEnd () {
		SR.color = new Color (1,1,1,1);
	}
}
