/*
 * Runs the floor-picking elevator screen. Holding the up or down button moves the player figure
 * and a running height value by 10 units per frame. On release the elevator sinks back to the
 * floor boundary below, and the floor whose band contains that height is lit and followed by the
 * camera. Awake wires the floors, buttons and event listener, spawns the figure, and restores the
 * floor and height kept in FloorChooseMgr; LoadLevel writes these back before a scene change.
 * Floor locks come from FloorChooseMgr and from PlayerPrefs flags set by purchase callbacks such
 * as DoFloorLockOpen, and the same flags swap buy buttons for disabled copies. Clicking an
 * unlocked floor once the elevator has settled loads that floor's game scene, while clicking a
 * locked one opens a purchase or unlock UI.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// 电梯运行Script
/// </summary>
public class FloorChoose : MonoBehaviour
{

	/// <summary>
	/// Purchase UI shown when a locked floor other than index 2 is clicked on a non-iPhone
	/// platform.
	/// </summary>
	public AndroidPayController _androidPayController;

	/// <summary>
	/// Purchase UI shown when any locked floor is clicked on iPhone.
	/// </summary>
	public IAPController iapController;


	/// <summary>
	/// Tween on the up/down buttons, replayed by showBtnTip as a hint.
	/// </summary>
	public TweenScale btnsTS;
	
	/// <summary>
	/// 各楼层
	/// </summary>
	public Floor[] floorS = new Floor[7];
	
	/// <summary>
	/// 主页面按钮
	/// </summary>
	public GameObject go_MainPageBtn;
	
	/// <summary>
	/// Set in Awake when the figure is spawned, so Start, Update and PlayerTrigger depend on Awake
	/// having run first.
	/// </summary>
	private Animator playerAni;
	
	/// <summary>
	/// 电梯里面的小人go
	/// </summary>
	public GameObject go_Player;

	public GameObject btnUp;

	public GameObject btnDown;

	/// <summary>
	/// NULL means no button is held, which makes Update snap the elevator down to a floor boundary.
	/// </summary>
	enum ElevatorState
	{
		NULL,
		UP,
		DOWN
	}

	/// <summary>
	/// 当前所在的楼层
	/// </summary>
	private int floorNum;

	/// <summary>
	/// 拉动楼层的最大值
	/// </summary>
	private int floorMaxHeight;

	/// <summary>
	/// 相机
	/// </summary>
	public Camera mCamera;

	/// <summary>
	/// 电梯状态
	/// </summary>
	private ElevatorState state;

	/// <summary>
	/// 是否停止移动
	/// </summary>
	private bool elevatorStop = true;

	/// <summary>
	/// 小人位置
	/// </summary>
	private Vector3 playerPos = Vector3.zero;

	/// <summary>
	/// 屏幕宽度
	/// </summary>
	private double screenX;
	
	
	
	/// <summary>
	/// Seconds until the button hint replays; set back to 5 after each replay and to 8 after a
	/// press or release.
	/// </summary>
	private float showBtnTime = 5f;
	/// <summary>
	/// Cleared while an up/down button is held, so the hint does not replay during movement.
	/// </summary>
	private bool isShowBtnTip = true;
	
	

     /// <summary>
     /// Buy buttons pair with their disabled copies by number: 1 with fan_mai_ji (floor 2), 2 with
     /// fang_yan_hua (floor 6), 3 with you_xi_ting (floor 4) and 4 with zha_zhi_ji (floor 3); the
     /// BuyAll pair covers every floor.
     /// </summary>
     public GameObject _SingleBtn1;
 
     public GameObject _SingleBtn2;
 
    public GameObject _SingleBtn3;
 
    public GameObject _SingleBtn4;

	public GameObject _BuyAllBtn;

	public GameObject _SingleBtn1_disable;

	public GameObject _SingleBtn2_disable;

	public GameObject _SingleBtn3_disable;

	public GameObject _SingleBtn4_disable;
	
	public GameObject _BuyAllBtn_disable;

	public GameObject _exchangePanel;

	public GameObject _freePanel;

	public GameObject _progress_bar;

	public GameObject _free_btn;

	/// <summary>
	/// Dialog opened instead of the pay UI when locked floor 2 is clicked on a non-iPhone platform.
	/// </summary>
	public AndroidDhController _dhUIDialog;

	private void Awake()
	{
		// screenX is how far the aspect ratio exceeds 4:3, with both values rounded to three
		// places. For example, 1920x1080 gives 1.778 - 1.333 = 0.445, and a 4:3 screen gives 0;
		// CameraFollow scales Screen.width by it.
		var screenRatio = Screen.width / (double)Screen.height;
		screenX = Math.Round(screenRatio, 3);
		screenX = screenX - Math.Round((800d / 600), 3);

		elevatorStop = true;
		//每层的门
		for (int i = 0; i < floorS.Length; i++)
		{
			// Floors are numbered from 1 here, while array indices start at 0. Clicks go to
			// FloorClicked, which matches the floor back by GameObject name.
			floorS[i].Init(i + 1);
			UIEventListener.Get(floorS[i].gameObject).onClick = FloorClicked;

		}

		//读取当前楼层的锁定状况
		if (MainGameMgr.Instance().gameLock)
		{

			for (int i = 0; i < floorS.Length; i++)
			{
				// With gameLock set, each lock is read from FloorChooseMgr; DoCheckFloorLockOpen
				// may then override floors 2, 3, 4 and 6 at the end of Awake.
				floorS[i].Lock = FloorChooseMgr.Instance().GetFloorLock(i);
			}

		}
		//字母场景没锁
		else
		{
			for (int i = 0; i < floorS.Length; i++)
			{
				floorS[i].Lock = false;
			}
		}

		// Removed again in OnDestroy; without that, the event would call into a destroyed
		// component.
		EventMgr.Instance().AddListener<FloorUnlockEvent>(OnFloorUnlock);

		//特效
		var playerPrefab = (GameObject)Resources.Load(FloorChooseMgr.Instance().GetFloorChoosePlayerResourecName());
		// The figure is parented under go_Player with its local transform reset, so moving
		// go_Player moves the figure.
		var player = Instantiate(playerPrefab);
		playerAni = player.transform.GetComponentInChildren<Animator>();
		player.transform.parent = go_Player.transform;
		player.transform.localPosition = Vector3.zero;
		player.transform.localScale = Vector3.one;
		player.transform.localRotation = Quaternion.identity;

		//算出楼层最大值
		floorMaxHeight = floorS[0].GetFloorHeight() * floorS.Length + 850 - floorS[0].GetFloorHeight();

		//记录小人的位置
		playerPos = go_Player.transform.localPosition;
		// The figure starts one floor height higher per saved floor. Later, playerPos.y changes by
		// the same steps as elevatorHeight, so the two stay in step.
		playerPos.y += FloorChooseMgr.Instance().currentFloor * floorS[0].GetFloorHeight();
		go_Player.transform.localPosition = playerPos;

		//把当前楼层传过来
		floorNum = FloorChooseMgr.Instance().currentFloor;
		//把电梯移动的距离存下来
		elevatorHeight = FloorChooseMgr.Instance().elevatorHeight;

		// onPress fires on both press and release, which start and stop movement.
		UIEventListener.Get(btnUp).onPress = FloorUpPress;
		UIEventListener.Get(btnDown).onPress = FloorDownPress;
		UIEventListener.Get(go_MainPageBtn).onClick = OnMainPageBtnClicked;

		// 免费开启按钮状态
		UIEventListener.Get(_free_btn).onClick = onFreeLock;
		
		//检查楼层是否全部锁定.
		DoCheckFloorLockOpen ();
		// Both checks read only PlayerPrefs, so they restore the locks and buttons left by earlier
		// purchases.
		DoCheckFloorBtnDisable ();
	}

	/// <summary>
	/// Swaps the free button for the progress bar and calls the static Java method downloadSetup
	/// through AndroidJavaClass. It passes "1" when fan_mai_ji is already 1 and "0" otherwise;
	/// AndroidJavaClass only works in an Android player.
	/// </summary>
	private void onFreeLock(GameObject go)
	{
		_free_btn.SetActive(false);
		_progress_bar.SetActive (true);

		var jc = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
		if(PlayerPrefs.GetInt("fan_mai_ji") == 1)
		{
			jc.CallStatic("downloadSetup", "1");
		}
		else{
			jc.CallStatic("downloadSetup", "0");
		}
	}


	//添加是否需要禁用方法
	private void DoCheckFloorBtnDisable(){

		// Each *_disable flag set to 1 (a missing key counts as 0) hides its product's buy button,
		// turns off its collider and shows the disabled copy. Any one of these flags also retires
		// the BuyAll button.
		if(UnityEngine.PlayerPrefs.GetInt("fan_mai_ji_disable",0) == 1){
			
			_SingleBtn1_disable.SetActive(true);
			
			_SingleBtn1.GetComponent<BoxCollider> ().enabled = false;
			_SingleBtn1.SetActive(false);

			_BuyAllBtn_disable.SetActive(true);
			
			_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			_BuyAllBtn.SetActive(false);
			
		}
		 
		if(UnityEngine.PlayerPrefs.GetInt("zha_zhi_ji_disable",0) == 1){
			
			_SingleBtn4_disable.SetActive(true);
			
			_SingleBtn4.GetComponent<BoxCollider> ().enabled = false;
			_SingleBtn4.SetActive(false);
			
			_BuyAllBtn_disable.SetActive(true);
			
			_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			_BuyAllBtn.SetActive(false);
			
			
		}
		 
		if(UnityEngine.PlayerPrefs.GetInt("you_xi_ting_disable",0) == 1){
			
			_SingleBtn3_disable.SetActive(true);
			
			_SingleBtn3.GetComponent<BoxCollider> ().enabled = false;
			_SingleBtn3.SetActive(false);
			
			_BuyAllBtn_disable.SetActive(true);
			
			_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			_BuyAllBtn.SetActive(false);
		}
		 
		if(UnityEngine.PlayerPrefs.GetInt("fang_yan_hua_disable",0) == 1){
			
			_SingleBtn2_disable.SetActive(true);
			
			_SingleBtn2.GetComponent<BoxCollider> ().enabled = false;
			_SingleBtn2.SetActive(false);
			
			_BuyAllBtn_disable.SetActive(true);
			
			_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			_BuyAllBtn.SetActive(false);
		}
		 
		// all_flag_disable retires only the BuyAll button and leaves the single buttons as their
		// own flags set them.
		if(UnityEngine.PlayerPrefs.GetInt("all_flag_disable",0) == 1){
			
			_BuyAllBtn_disable.SetActive(true);
			
			_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			_BuyAllBtn.SetActive(false);
		}
		 
	}


	/// <summary>
	/// Hides the exchange panel whatever the argument is.
	/// </summary>
	private void DoHiddenExchangePanel(string id)
	{
		_exchangePanel.SetActive (false);
	}


	//添加判断所有楼层是否需要解锁.
	private void DoCheckFloorLockOpen()
	{
		UnityEngine.Debug.Log ("jdoe current all_flag is: " + PlayerPrefs.GetInt("all_flag"));

		// Any all_flag value other than 1 or 2, including a missing key, is stored back as 0.
		if (PlayerPrefs.GetInt("all_flag") != 1 && PlayerPrefs.GetInt("all_flag") != 2) 
		{
			PlayerPrefs.SetInt("all_flag", 0);
		}

		// An iOS purchase (gameLock) has opened every floor in Awake.
		if (!MainGameMgr.Instance().gameLock) return;

		// all_flag 0 re-reads every lock from FloorChooseMgr, then falls through to the
		// per-product checks below.
		if (PlayerPrefs.GetInt ("all_flag") == 0) 
		{
			for (int i = 0; i < floorS.Length; i++)
			{
				floorS[i].Lock = FloorChooseMgr.Instance().GetFloorLock(i);
			}
			
		}

		// all_flag 1 unlocks every floor and skips the per-product checks.
		if (PlayerPrefs.GetInt ("all_flag") == 1) 
		{
			for (int i = 0; i < floorS.Length; i++)
			{
				floorS[i].Lock = false;
			}
			return;
		}



		UnityEngine.Debug.Log("enter sigle buy somthing ");
		// For all_flag 0 or 2, floors 2, 3, 4 and 6 follow their own purchase flags and are locked
		// unless the flag is 1. Floors 0, 1 and 5 keep the manager's lock.
		if(UnityEngine.PlayerPrefs.GetInt("fan_mai_ji",0) != 1){
			UnityEngine.Debug.Log("do close 2 level");
			floorS[2].Lock = true;
		}else{

			UnityEngine.Debug.Log("do open 2 level");
			floorS[2].Lock = false;
		}

		if(UnityEngine.PlayerPrefs.GetInt("zha_zhi_ji") != 1){
			UnityEngine.Debug.Log("do close 3 level");
			floorS[3].Lock = true;
		}else{

			UnityEngine.Debug.Log("do open 3 level");
			floorS[3].Lock = false;
		}

		if(UnityEngine.PlayerPrefs.GetInt("you_xi_ting") != 1){
			UnityEngine.Debug.Log("do close 4 level");
			floorS[4].Lock = true;
		}else{
			UnityEngine.Debug.Log("do open 4 level");
			floorS[4].Lock = false;
		}

		if(UnityEngine.PlayerPrefs.GetInt("fang_yan_hua") != 1){
			UnityEngine.Debug.Log("do close 4 level");
			floorS[6].Lock = true;
		}else{
			UnityEngine.Debug.Log("do open 4 level");
			floorS[6].Lock = false;
		}
	}

	/// <summary>
	/// Only ever unlocks: floor i opens when the named flag is 1 and is left as it is otherwise.
	/// </summary>
	private void DoSetFloor(string _foolName,int i)
	{
		if (UnityEngine.PlayerPrefs.GetInt (_foolName) == 1) 
		{
			floorS[i].Lock = false;
		}
	}


	//直接逻辑添加属性；
	private void setBuyAllDisable()
	{
		// Same BuyAll swap that DoCheckFloorBtnDisable applies at startup.
		_BuyAllBtn_disable.SetActive(true);
		_BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
		_BuyAllBtn.SetActive(false);
	}

	//直接逻辑冻结.

	private void DoFloorLockOpen(string i)
	{
			// Expects a decimal index; int.Parse throws a FormatException on anything else.
			// Indices 2, 3, 4 and 6 open one floor, 7 opens all floors, and any other value
			// changes nothing.
			int index=int.Parse(i);

			//fanmaiji 
		 	if (index == 2)
			{   
				// Both the purchase flag and its _disable flag are stored, so DoCheckFloorLockOpen
				// and DoCheckFloorBtnDisable restore this state on the next Awake.
				UnityEngine.PlayerPrefs.SetInt ("fan_mai_ji", 1);

				floorS[index].Lock = false;

				_SingleBtn1_disable.SetActive(true);
				
				_SingleBtn1.GetComponent<BoxCollider> ().enabled = false;
				_SingleBtn1.SetActive(false);

				UnityEngine.PlayerPrefs.SetInt ("fan_mai_ji_disable", 1);

				setBuyAllDisable();



			}else if(index==3){ // zhazhiji
			
				UnityEngine.PlayerPrefs.SetInt ("zha_zhi_ji", 1);

				floorS[index].Lock = false;

				_SingleBtn4_disable.SetActive(true);
				
				_SingleBtn4.GetComponent<BoxCollider> ().enabled = false;
				_SingleBtn4.SetActive(false);

				UnityEngine.PlayerPrefs.SetInt ("zha_zhi_ji_disable", 1);

				setBuyAllDisable();		

			
			}else if(index==4){ //youxiting
				
				UnityEngine.PlayerPrefs.SetInt ("you_xi_ting", 1);
				
				floorS[index].Lock = false;

				_SingleBtn3_disable.SetActive(true);
				
				_SingleBtn3.GetComponent<BoxCollider> ().enabled = false;
				_SingleBtn3.SetActive(false);

				UnityEngine.PlayerPrefs.SetInt ("you_xi_ting_disable", 1);

				setBuyAllDisable();				
			
			}else if(index==6){ //fangyanhua
				
				UnityEngine.PlayerPrefs.SetInt ("fang_yan_hua", 1);
				
				floorS[index].Lock = false;

				_SingleBtn2_disable.SetActive(true);
				
				_SingleBtn2.GetComponent<BoxCollider> ().enabled = false;
				_SingleBtn2.SetActive(false);

				UnityEngine.PlayerPrefs.SetInt ("fang_yan_hua_disable", 1);

				setBuyAllDisable();		
			}
		 else if(index==7){ //全部购买
			 
			 // Index 7 is one past the last floor. It sets all_flag to 1, which makes later
			 // DoCheckFloorLockOpen calls unlock every floor.
			 UnityEngine.PlayerPrefs.SetInt ("all_flag", 1);
			 
			 for (int i1 = 0; i1 < floorS.Length; i1++)
			 {
				 floorS[i1].Lock = false;
			 }

			 UnityEngine.PlayerPrefs.SetInt ("all_flag_disable", 1);

			 _BuyAllBtn_disable.SetActive(true);
			 
			 _BuyAllBtn.GetComponent<BoxCollider>().enabled = false;
			 _BuyAllBtn.SetActive(false);
				 
			}

	}

	private void OnDestroy()
	{
		EventMgr.Instance().RemoveListener<FloorUnlockEvent>(OnFloorUnlock);
	}

	/// <summary>
	/// Unlocks every floor in this scene without writing PlayerPrefs, then lights only the floor
	/// the elevator is at.
	/// </summary>
	private void OnFloorUnlock(FloorUnlockEvent e)
	{
		AudioMgr.Instance().Play("s202_jiesuo", AudioMgr.SOUND_TYPE.OtherSound, false);
		for (int i = 0; i < floorS.Length; i++)
		{
			floorS[i].Lock = false;
		}


		for (int i = 0; i < floorS.Length; i++)
		{
			if (floorNum == i)
			{
				floorS[i].EnableLight(true);
			}
			else
			{
				floorS[i].EnableLight(false);
			}
		}
	
	}
	
	

	/// <summary>
	/// Runs after Awake, so playerAni and floorNum are already set.
	/// </summary>
	private void Start()
	{
        playerAni.SetTrigger("greet");

		showBtnTip();

		string clipName = string.Empty;

		switch (MainGameMgr.Instance().playerType)
		{
			case PlayerType.Donut:
				clipName = "s202_speak_donut_greet";
				break;
			case PlayerType.Cat:
				clipName = "s202_speak_cat_greet";
				break;
			case PlayerType.Mouse:
				clipName = "s202_speak_mouse_greet";
				break;
			case PlayerType.Rabbit:
				clipName = "s202_speak_rabbit_greet";
				break;
		}
		AudioMgr.Instance().Play(clipName, AudioMgr.SOUND_TYPE.ManSound, false);
		AudioMgr.Instance().Play("s201_button1", AudioMgr.SOUND_TYPE.OtherSound, false);
		// Lights the floor restored from FloorChooseMgr, because CheckFloorLight only relights
		// when the floor index changes.
		floorS[floorNum].EnableLight(true);
	}
	
	
	/// <summary>
	/// Counts frames, not seconds, so the idle interval depends on frame rate; any movement resets
	/// it to 0.
	/// </summary>
	private int tmpTime;
	/// <summary>
	/// 电梯运行中的高度值
	/// </summary>
	private int elevatorHeight;

	private void Update()
	{

		tmpTime++;
		// Every 500 idle frames the figure plays wait2 or greet with equal odds, since integer
		// Random.Range(0, 2) returns 0 or 1, together with the matching voice line.
		if (tmpTime >= 500)
		{
			tmpTime = 0;
			int ran = UnityEngine.Random.Range(0, 2);
			string clipName = string.Empty;
			if (ran == 0)
			{
                playerAni.SetTrigger("wait2");
				switch (MainGameMgr.Instance().playerType)
				{
					case PlayerType.Donut:
						clipName = "s202_speak_donut_wait2";
						break;
					case PlayerType.Cat:
						clipName = "s202_speak_cat_wait2";
						break;
					case PlayerType.Mouse:
						clipName = "s202_speak_mouse_wait2";
						break;
					case PlayerType.Rabbit:
						clipName = "s202_speak_rabbit_wait2";
						break;
				}
			}
			else
			{
				playerAni.SetTrigger("greet");
				switch (MainGameMgr.Instance().playerType)
				{
					case PlayerType.Donut:
						clipName = "s202_speak_donut_greet";
						break;
					case PlayerType.Cat:
						clipName = "s202_speak_cat_greet";
						break;
					case PlayerType.Mouse:
						clipName = "s202_speak_mouse_greet";
						break;
					case PlayerType.Rabbit:
						clipName = "s202_speak_rabbit_greet";
						break;
				}
			}
			AudioMgr.Instance().Play(clipName, AudioMgr.SOUND_TYPE.ManSound, false);
		}

		if (isShowBtnTip)
		{
			showBtnTime -= Time.deltaTime;
			if (showBtnTime < 0f)
			{
				showBtnTip();
			}
		}
		
		
		if (state == ElevatorState.UP)
		{
			tmpTime = 0;
			// Up movement stops once the height reaches 6h (see floorMaxHeight). At either limit,
			// the early return also skips CheckFloorLight and CameraFollow for that frame.
			if (elevatorHeight < floorMaxHeight - floorS[floorS.Length - 1].GetFloorHeight() - (850 - floorS[0].GetFloorHeight()))
			{
				elevatorHeight += 10;

				//电梯中的小人随着移动
				playerPos.y += 10f;
				go_Player.transform.localPosition = playerPos;

				// Cleared while moving, so FloorClicked ignores clicks until the snap below
				// finishes.
				elevatorStop = false;
				
			}
			else
			{
				return;
			}
		}

		else if (state == ElevatorState.DOWN)
		{
			tmpTime = 0;
			if (elevatorHeight > 0)
			{
				elevatorHeight -= 10;

				//电梯中的小人随着移动
				playerPos.y -= 10f;
				go_Player.transform.localPosition = playerPos;

				elevatorStop = false;
			}
			else
			{
				return;
			}
		}

		//电梯自动归位
		else
		{
			// Released between floors, the elevator sinks 5 units per frame to the boundary below.
			// For example, with h = 400 a height of 830 has remainder 30 and drops in six frames
			// to 800, which is floor 2. Once aligned, the sink sound stops and floor clicks are
			// accepted again.
			if (elevatorHeight % floorS[0].GetFloorHeight() > 0)
			{
				elevatorHeight -= 5;

				//电梯中的小人随着移动
				playerPos.y -= 5f;
				go_Player.transform.localPosition = playerPos;

				elevatorStop = false;
			}
			else
			{
				AudioMgr.Instance().Stop("s202_liftdown");
				elevatorStop = true;
			}
		}



		//检查是否进入下一楼层
		CheckFloorLight();

		//相机移动
		CameraFollow();
	}
	
	
	private void showBtnTip()
	{
		btnsTS.ResetToBeginning();
		btnsTS.Play();
		
		showBtnTime = 5f;
	}

	/// <summary>
	/// Camera x tracks elevatorHeight minus width. For example, 1920x1080 gives width = (int)((2048
	/// + 1920 * 0.445) / 2) = 1451, so at height 1700 with floorMaxHeight 3250 the camera sits at
	/// 249. Below width the camera is not moved. At or above floorMaxHeight - width it is held at
	/// floorMaxHeight - 2 * width, which matches the tracking formula at that edge.
	/// </summary>
	private void CameraFollow()
	{
		var width = (int)((2048d + Screen.width * screenX) / 2d);
		if (elevatorHeight > width && elevatorHeight < floorMaxHeight - width)
		{
			Vector3 cameraPosiiton = Vector3.zero;
			cameraPosiiton.x = elevatorHeight - width;
			mCamera.transform.localPosition = cameraPosiiton;
		}
		else if (elevatorHeight >= floorMaxHeight - width)
		{
			Vector3 cameraPosiiton = Vector3.zero;
			cameraPosiiton.x = floorMaxHeight - width - width;
			mCamera.transform.localPosition = cameraPosiiton;
		}
	}

	

	/// <summary>
	/// Press loops the lift sound and starts moving down. Release loops the sink sound, which
	/// Update stops once aligned, and hands control to the snap branch. The hint pauses while the
	/// button is held and replays 8 seconds after release.
	/// </summary>
	private void FloorDownPress(GameObject go, bool isPress)
	{
		if (isPress)
		{
			AudioMgr.Instance().Stop("s202_liftdown");
			AudioMgr.Instance().Play("s202_liftup",AudioMgr.SOUND_TYPE.OtherSound,true);
			state = ElevatorState.DOWN;
		}
		else
		{
			AudioMgr.Instance().Stop("s202_liftup");
			AudioMgr.Instance().Play("s202_liftdown",AudioMgr.SOUND_TYPE.OtherSound,true);
			state = ElevatorState.NULL;
		}

		isShowBtnTip = !isPress;
		showBtnTime = 8f;
	}

	private void FloorUpPress(GameObject go, bool isPress)
	{
		if (isPress)
		{
			AudioMgr.Instance().Stop("s202_liftdown");
			AudioMgr.Instance().Play("s202_liftup",AudioMgr.SOUND_TYPE.OtherSound,true);
			state = ElevatorState.UP;
		}
		else
		{
			// Release here stops the whole OtherSound category, not only s202_liftup as
			// FloorDownPress does.
			AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
			AudioMgr.Instance().Play("s202_liftdown", AudioMgr.SOUND_TYPE.OtherSound, true);
			state = ElevatorState.NULL;
		}
		
		isShowBtnTip = !isPress;
		showBtnTime = 8f;
	}

	private void CheckFloorLight()
	{
		// Integer division maps height to a floor index, for example 830 / 400 = 2. The sound and
		// relighting happen only when that index changes.
		int cFloor = elevatorHeight / floorS[0].GetFloorHeight();

		if (floorNum != cFloor)
		{
			floorNum = cFloor;
			
			AudioMgr.Instance().Play("s202_light", AudioMgr.SOUND_TYPE.OtherSound, false);

			for (int i = 0; i < floorS.Length; i++)
			{
				if (floorNum == i)
				{
					floorS[i].EnableLight(true);
				}
				else
				{
					floorS[i].EnableLight(false);
				}
			}
		}
	}
	/// <summary>
	/// 重置进度
	/// </summary>
	/// <param name="l"></param>
	private void ResetLevel(string l)
	{
		// Loads by build index, so reordering scenes in the build settings changes what this
		// opens.
		Application.LoadLevel(7);

	}

	/// <summary>
	/// Closes the free panel and brings back the free button that onFreeLock hid.
	/// </summary>
	private void DoSetFreePanel(string go)
	{
		_freePanel.SetActive (false);

		// 免费开启
		_free_btn.SetActive (true);
	}

	private void FloorClicked(GameObject go)
	{
		
		if(elevatorStop == false){
			return;
		}

		for (int i = 0; i < floorS.Length; i++)
		{
			// Floors are matched by GameObject name, so if names repeat the first match wins.
			if (floorS[i].gameObject.name == go.name)
			{
				if (floorS[i].Lock)
				{
					// For a locked floor, iPhone opens the IAP UI for every floor. Elsewhere,
					// floor 2 opens _dhUIDialog, and other floors open the free panel with its
					// progress bar hidden plus the Android pay UI.
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						iapController.ShowUI(true);
					}
					else if (i != 2) {
                        _freePanel.SetActive(true);
                        _progress_bar.SetActive (false);
						_androidPayController.ShowUI(true);
					}
					else
					{
						// fanmaiji
						_dhUIDialog.ShowUI(true);
					}
				}
				else
				{
					// Turning off the up/down colliders and the clicked floor's collider blocks
					// further input during LoadLevel's wait; nothing here turns them back on.
					btnUp.GetComponent<Collider>().enabled = false;
					btnDown.GetComponent<Collider>().enabled = false;
					
					// Invoke finds PlayerTrigger by name, so renaming that method silently stops
					// the reaction.
					Invoke("PlayerTrigger", 0.5f);
					
					go.GetComponent<Collider>().enabled = false;
					AudioMgr.Instance().Play("floorclick", AudioMgr.SOUND_TYPE.ManSound, false);
					
					// Floor 6 also triggers the sky animation on its bakAni child; both branches
					// load game7 for it, since i + 1 is 7.
					if (i == 6)
					{
						var bakAni = floorS[i].transform.FindChild("bakAni").GetComponent<Animator>();
						bakAni.SetTrigger("sky");
						StartCoroutine(LoadLevel("game" + 7 , i));
					}
					else
					{
						StartCoroutine(LoadLevel("game" + (i + 1) , i));    
					}
					// Sends one analytics event per floor index.
					switch (i)
					{
						case 0:
							Umeng.Analytics.Event("gamemarket");

							break;
						case 1:
							Umeng.Analytics.Event("gamecandy");
							
							break;
						case 2:
							Umeng.Analytics.Event("gamemachine");
							
							break;
						case 3:
							Umeng.Analytics.Event("gamejuice");
							
							break;
						case 4:
							Umeng.Analytics.Event("gamecentre");
							
							break;
						case 5:
							Umeng.Analytics.Event("gamemovie");
							
							break;
						case 6:
							Umeng.Analytics.Event("gamefire");
							
							break;
						
					}
					// Stops the search after the matching floor.
					break;
				}
			}
		}
	}

	private void PlayerTrigger()
	{
        playerAni.SetTrigger("happy");

		string clipName = string.Empty;

		switch (MainGameMgr.Instance().playerType)
		{
			case PlayerType.Donut:
				clipName = "s202_speak_donut_happy";
				break;
			case PlayerType.Cat:
				clipName = "s202_speak_cat_happy";
				break;
			case PlayerType.Mouse:
				clipName = "s202_speak_mouse_happy";
				break;
			case PlayerType.Rabbit:
				clipName = "s202_speak_rabbit_happy";
				break;
		}
		AudioMgr.Instance().Play(clipName, AudioMgr.SOUND_TYPE.ManSound, false);
	}

	/// <summary>
	/// 点击楼层后跳到对应的场景
	/// </summary>
	/// <param name="sceneName"></param>
	/// <param name="floor"></param>
	/// <returns></returns>
	private IEnumerator LoadLevel(string sceneName,int floor)
	{

		// Loading starts 2.5 seconds after the click, after PlayerTrigger's 0.5-second call has
		// already run.
		yield return new WaitForSeconds(2.5f);
		var landSpace = true;
		// Floors 4 and 6 load with landSpace false, and every other floor loads with true.
		switch (floor)
		{
			case 4:
				landSpace = false;
				break;
			case 6:
				landSpace = false;
				break;
			default:
				landSpace = true;
				break;
		}

		// Saves where the elevator stands, which need not be the clicked floor, so Awake puts the
		// elevator back there on return.
		FloorChooseMgr.Instance().currentFloor = floorNum;
		FloorChooseMgr.Instance().elevatorHeight = elevatorHeight;
		LoadingMgr.Instance().PlayLoading(landSpace,sceneName);
	}

	/// <summary>
	/// 点击按钮返回首页
	/// </summary>
	/// <param name="go"></param>
	private void OnMainPageBtnClicked(GameObject go)
	{
		AudioMgr.Instance().Play("pub_botton", AudioMgr.SOUND_TYPE.OtherSound, false);

		// Going home clears the saved floor and height, so the next visit starts at floor 0.
		FloorChooseMgr.Instance().currentFloor = 0;
		FloorChooseMgr.Instance().elevatorHeight = 0;
		
		// LoadingWaitTime is looked up by name and called after 0.5 seconds.
		Invoke("LoadingWaitTime",0.5f);
		
	}
	
	private void LoadingWaitTime()
	{
		LoadingMgr.Instance().PlayLoading(false,"main");
	}
}
