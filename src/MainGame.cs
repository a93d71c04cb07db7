/*
 * Title screen. It reads the lock flag, wires the play and parents buttons, and plays the opening
 * movie on first launch, then starts the music and the play button's scale tween. Play loads
 * "floorChoose" after half a second, and parents opens a gate whose completion shows the parent
 * center.
 */
using UnityEngine;
using System.Collections;
public class MainGame : MonoBehaviour {
	

	public GameObject go_Bg;
	public GameObject go_PlayBtn;
	public GameObject go_ParentsBtn;
	public ParentGate gate;
	public ParentCenter center;
	public int backCount = 0;
	void Awake()
	{	
		
		// A missing key reads as 0, so the game counts as locked until a non-zero value is stored.
		MainGameMgr.Instance().gameLock = PlayerPrefs.GetInt("gameLock", 0) == 0 ? true : false;
		LoadingMgr.Instance().landScape = false;
		Application.targetFrameRate = 60;

		UIEventListener.Get(go_PlayBtn).onClick = OnPlayBtnClicked;
		UIEventListener.Get(go_ParentsBtn).onClick = OnParentsBtnClicked;
		gate.Init();
		gate.AddOnFinished(ShowCenterUI);
	}
	void ShowCenterUI()
	{
		center.ShowUI(true);
	}
	void Start () 
	{
     Umeng.Analytics.SetLogEnabled(false);
     Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "App Store"); 
     
		if(MainGameMgr.Instance().IsFirstPlay())
		{
			MainGameMgr.Instance().PlayOP();
			// The callback is passed as a method name string, so OPOver must keep that name.
			MainGameMgr.addMoviePlayer(gameObject.name, "OPOver", true);
		}
		else
		{
			OPOver();	
		}
	}
	void OPOver()
	{
        Umeng.Analytics.PageEnd("loading");  
		 Umeng.GA.FinishLevel("loading");
		go_ParentsBtn.SetActive(true);
		AudioMgr.Instance().Play("s201_bg",AudioMgr.SOUND_TYPE.BackgroundMusic,true);
		StartCoroutine(StartGame());
	}
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds(0.5f);
		go_ParentsBtn.SetActive(true);
		go_PlayBtn.GetComponent<TweenScale>().Play();
		AudioMgr.Instance().Play("s201_button1",AudioMgr.SOUND_TYPE.OtherSound,false);
	}
	void OnPlayBtnClicked(GameObject go)
	{
    Umeng.Analytics.Event("clickplay");  
		// Blocks repeat clicks during the half-second delay; PlayBtnTsOver turns the collider back
		// on.
		go_PlayBtn.GetComponent<Collider>().enabled = false;
		AudioMgr.Instance().Play("pub_botton",AudioMgr.SOUND_TYPE.OtherSound,false);
		StartCoroutine(LoadingWaitTime());

	}
	IEnumerator LoadingWaitTime()
	{
		yield return new WaitForSeconds(0.5f);
		LoadingMgr.Instance().PlayLoading(false,"floorChoose");
	}
	void OnParentsBtnClicked(GameObject go)
	{
		StartCoroutine(OpenParentsGate());
	}
	void ReSetUI()
	{

	}

	void doCancleLisitener(string id){
        backCount = 0;
	}


	void Update()
	{

    // GetKey stays true every frame the key is held, so the count keeps rising. Only the frame
    // where it reaches 1 calls exitApp, and doCancleLisitener resetting it to 0 arms the next
    // press.
    if(Input.GetKey(KeyCode.Escape))
    {
       backCount ++;
      
      if(backCount == 1){
       AndroidJavaClass cls = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
       cls.CallStatic("exitApp","1"); 
     }
    }} 



   

	
	IEnumerator OpenParentsGate()
	{
		yield return new WaitForSeconds(0.2f);
    Umeng.Analytics.Event("clickparent");  
		AudioMgr.Instance().Play("pub_botton",AudioMgr.SOUND_TYPE.OtherSound,false);
		gate.ShowUI(true);
	}

	public void PlayBtnTsOver()
	{
		go_PlayBtn.GetComponent<Collider>().enabled = true;
	}
}
