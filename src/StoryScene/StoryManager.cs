/*
 * Shows a scrolling story screen in the "Story" scene and survives scene loads so it can carry a
 * story number across them. ChangeStoryScene loads the scene and flags the request, and the next
 * Update inside that scene builds the story from prefabs. From then on, Update scrolls the text up
 * one unit per frame until it reaches topY. OnSlide lets the player drag it within the same
 * limits, and OnEndStory destroys what StartStory created.
 */
using UnityEngine;

public class StoryManager : SMonoBehaviour<StoryManager> {
	public GameObject story;
	public GameObject Text;
	public GameObject skipButton;
	public GameObject BG;
	public GameObject Banner;
	public GameObject Filter0;
	public GameObject Filter1;
	TextMesh TM;
	private bool isStart;
	private CommonSetting CS;
	private bool isTransStory;
	private bool isStop;
	GameObject st;
	GameObject t;
	GameObject bt;
	GameObject bg;
	GameObject bn;
	GameObject filter0;
	GameObject filter1;
	private int storyNum;
	private float nextY;
	private float topY = -100;
	private float bottomY = 1400;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName != "Story"){
			return;
		}
		if(isStart && !isStop){
			// Auto-scroll moves only while y is in (topY, bottomY]; a value above bottomY never
			// moves and never sets isStop.
			if(CS.y > topY && CS.y <= bottomY){
				CS.y--;
			}
			if(CS.y <= topY){
				isStop = true;
			}
		}
		if(isTransStory && Application.loadedLevelName == "Story"){
			isTransStory = false;
			StartStory(storyNum);
		}
	}
	public void StartStory(int num){
		bg = Instantiate(BG);
		bg.transform.parent = transform;
		bg.SetActive(true);

		bn = Instantiate(Banner);
		bn.transform.parent = transform;
		bn.SetActive(true);

		st = Instantiate(story);
		st.transform.parent = transform;
		st.GetComponent<SpriteSetting>().SetSprite("StoryScene/story" + num + ".png",true,false);
		st.SetActive(true);
		t = Instantiate(Text);
		t.transform.parent = transform;
		t.GetComponent<SpriteSetting>().SetSprite("StoryScene/text" + num + ".png",true,false);
		t.SetActive(true);
		// Story 1 hides the text's start button.
		if(num == 1){
			t.transform.FindChild("bt_start").gameObject.SetActive(false);
		}
		CS = t.GetComponent<CommonSetting>();
		bt = Instantiate(skipButton);
		bt.transform.parent = transform;
		bt.SetActive(true);

		filter0 = Instantiate(Filter0);
		filter0.transform.parent = transform;
		filter0.SetActive(true);
		filter1 = Instantiate(Filter1);
		filter1.transform.parent = transform;
		filter1.SetActive(true);

		isStart = true;
		isStop = false;
		SoundManager.Instance.PlayBGM(0);
	}
	public void OnEndStory(){
		isTransStory = false;
		Destroy(st);
		Destroy(t);
		Destroy(bt);
		Destroy(bg);
		Destroy(filter0);
		Destroy(filter1);
		Destroy(bn);
	}
	public void ChangeStoryScene(int num){
		Application.LoadLevel ("Story");
		isTransStory = true;
		storyNum = num;
	}
	public void OnSlide(float dy){
		// A drag that would leave [-100, 1400] is dropped entirely. For example, from y 0 a dy of
		// 50 gives -50, but a dy of 150 would give -150 and is ignored.
		nextY = CS.y - dy;
		if(nextY >= topY && nextY <= bottomY){
			CS.y -= dy;
		}
	}
}
