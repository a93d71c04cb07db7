/*
 * Runs one supermarket round. Start sets up the player actor, picks four shoe type codes and draws
 * six requested items, then coroutines reveal the request icons one every half second. Only after
 * the sixth icon do the scroll buttons and item dragging come on. Scroll presses set bo_isMoveL or
 * bo_isMoveR, and Update turns these into per-frame sliding of this shelf object, while the bg
 * script slides the background by the same rules. Each call to deletItem counts one fulfilled
 * request: it copies the item into the trolley, ticks its request slot and starts gameOver on the
 * sixth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Container : MonoBehaviour {
    
	public BtnPanel btnPanel;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject gobj_BG;
	public GameObject gobj_trolleyBox;
	public GameObject gobj_request;
	public GameObject gobj_camera;
	
	//需求板上的提示图标
	public GameObject gobj_itemOnRequestBoard_0;
	public GameObject gobj_itemOnRequestBoard_1;
	public GameObject gobj_itemOnRequestBoard_2;
	public GameObject gobj_itemOnRequestBoard_3;
	public GameObject gobj_itemOnRequestBoard_4;
	public GameObject gobj_itemOnRequestBoard_5;
	//需求板上的钩图标
	public GameObject gobj_MarkOnRequestBoard_0;
	public GameObject gobj_MarkOnRequestBoard_1;
	public GameObject gobj_MarkOnRequestBoard_2;
	public GameObject gobj_MarkOnRequestBoard_3;
	public GameObject gobj_MarkOnRequestBoard_4;
	public GameObject gobj_MarkOnRequestBoard_5;
	
	public GameObject gobj_donut;
	public GameObject gobj_rabbit;
	public GameObject gobj_cat;
	public GameObject gobj_mouse;
	
	/// <summary>
	/// Animation script of whichever actor randomActor activated; movement, correct-item and
	/// game-over reactions are forwarded to it.
	/// </summary>
	public donutAnimationScript com_donut;
	
	/// <summary>
	/// Set while a scroll button is held and for about 0.5 s after release; Update reads them to
	/// slide the shelf, and pressing one direction clears the other.
	/// </summary>
	public bool bo_isMoveL;
	public bool bo_isMoveR;
	
	public List<items> list_Items=new List<items>();//本场暂现商品
	
	private List<GameObject> list_itemsOnRequestBoard=new List<GameObject>();//需求板上的提示图标
	private List<GameObject> list_marksOnRequestBoard=new List<GameObject>();//需求板上的钩图标
	private List<GameObject> list_ItemsInTolley=new List<GameObject>();//推车里的商品
	public int[] inAr_shoesType=new int[4];//本次游戏靴子类型
	public int[] inAr_requests=new int[6];//本场需求提示
	
	/// <summary>
	/// Number of items delivered so far; reaching 6 ends the round, and its value before the
	/// increment decides where each trolley item sits.
	/// </summary>
	private int in_CountOfObject;
	private Vector3 vec3_MoveSpeed;
	
	public float moveSum;
	
	void Start () {
		Umeng.Analytics.PageBegin("supermarket");
		Umeng.GA.StartLevel("supermarket");
		btnPanel.Init ();
		//init
        AudioMgr.Instance().Play("s203_begin", AudioMgr.SOUND_TYPE.OtherSound, false);
        AudioMgr.Instance().Play("s203_bgmusic", AudioMgr.SOUND_TYPE.BackgroundMusic, true);
		LoadingMgr.Instance().landScape=true;
		// Must run before anything calls com_donut, since it picks and stores the actor script.
		randomActor();
		bo_isMoveL=bo_isMoveR=false;
		in_CountOfObject=0;
		vec3_MoveSpeed=new Vector3(17.0f,0.0f,0.0f);
		//请求框中图标
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_0);
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_1);
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_2);
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_3);
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_4);
		list_itemsOnRequestBoard.Add(gobj_itemOnRequestBoard_5);
		
		//钩
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_0);
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_1);
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_2);
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_3);
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_4);
		list_marksOnRequestBoard.Add(gobj_MarkOnRequestBoard_5);
		
		// Shoe types are chosen before items are initialised and requests drawn, because
		// setItemTexture reads inAr_shoesType when the icons appear.
		randomShoes();//生成四种靴子类型
		//取item
		for(int i=0;i<this.transform.childCount;i++){
			items item = transform.Find("item"+i).GetComponent<items>();	
			list_Items.Add(item);
			list_Items[i].Init(i);
		}
		
		randomRequest();
	}
	
	void OnDestroy(){
		Umeng.Analytics.PageEnd ("supermarket");
		Umeng.GA.FinishLevel("supermarket");
	}
	
	//以下，随机出本局玩家
	void randomActor(){
		// The enum value of playerType minus one is passed as the actor index; if no case matches,
		// com_donut keeps whatever it already held and setActor runs only when that is non-null.
		switch(MainGameMgr.Instance().playerType){
		case PlayerType.Donut:
			gobj_donut.SetActive(true);
			com_donut=gobj_donut.GetComponent<donutAnimationScript>();
			break;
		case PlayerType.Rabbit:
			gobj_rabbit.SetActive(true);
			com_donut=gobj_rabbit.GetComponent<donutAnimationScript>();
			break;
		case PlayerType.Cat:
			gobj_cat.SetActive(true);
			com_donut=gobj_cat.GetComponent<donutAnimationScript>();
			break;
		case PlayerType.Mouse:
			gobj_mouse.SetActive(true);
			com_donut=gobj_mouse.GetComponent<donutAnimationScript>();
			break;
		}
		if(com_donut){
			com_donut.setActor((int)MainGameMgr.Instance().playerType-1);
		}
	}
	
	//六种靴子，挑四种用于游戏
	void randomShoes(){
		// Rejection sampling: draws values 0–5 until four distinct ones are stored, then remaps
		// each to a type code that setItemTexture knows. Example: draws 3, 3, 0, 5, 1 store 3, 0,
		// 5, 1 (the second 3 is rejected), which become 10, 7, 39, 8.
		int tempShoes=0;
		int tempTrueShoes=0;
		while (true) {
			tempTrueShoes = Random.Range (0, 6);
			if (tempShoes == 0) {
				inAr_shoesType [tempShoes++] = tempTrueShoes;
			} else {
				// A draw is accepted only when the scan reaches the last stored entry without a
				// match.
				for(int i=0;i<tempShoes;i++){
					if(inAr_shoesType[i]==tempTrueShoes){
						break;
					}else if(i==tempShoes-1){
						inAr_shoesType [tempShoes++] = tempTrueShoes;
						break;
					}
				}
			}
			if(tempShoes==4){
				for(int i=0;i<4;i++){
					if(inAr_shoesType[i]==0){
						inAr_shoesType[i]=7;
					}else if(inAr_shoesType[i]==1){
						inAr_shoesType[i]=8;
					}else if(inAr_shoesType[i]==2){
						inAr_shoesType[i]=9;
					}else if(inAr_shoesType[i]==3){
						inAr_shoesType[i]=10;
					}else if(inAr_shoesType[i]==4){
						inAr_shoesType[i]=11;
					}else if(inAr_shoesType[i]==5){
						inAr_shoesType[i]=39;
					}
				}
				
				break;
			}
		}
	}
	
	//随机出6样需求的东西
	void randomRequest(){
		int j = 0;
		int tempIndex = 0;
		while (true) {
			// Draws shelf indices 0–59 into list_Items; a draw is rejected if that index, or any
			// item of the same in_type, is already requested, so the six requests have six
			// different types.
			tempIndex = Random.Range (0, 60);
			if (j == 0) {
				inAr_requests [j++] = tempIndex;
			} else {
				for (int i=0; i<j; i++) {
					if (inAr_requests [i] == tempIndex || list_Items[inAr_requests [i]].in_type == list_Items[tempIndex].in_type) {
						break;
					} else if (i == j - 1) {
						inAr_requests [j++] = tempIndex;
						break;
					}	
				}
			}
			if (j == 6) {
				// The icons start appearing 2 seconds after the draws finish, via
				// delayCreateItemsOnRequestBoard.
				StartCoroutine("delayCreateItemsOnRequestBoard");
				break;
			}
		}

	}
	
	IEnumerator delayCreateItemsOnRequestBoard(){
		yield return new WaitForSeconds (2.0f);
		StartCoroutine("createItemsOnRequestBoard");
	}
	
	
	
	
	
	IEnumerator createItemsOnRequestBoard(){
		// Each pass waits about 0.5 s first, so the sixth icon appears roughly 3 s after this
		// coroutine starts.
		for(int i=0;i<6;i++){

			float timer=0;
			while(timer<0.5f){
			    yield return 0;
			    timer+=Time.deltaTime;	
		    }


			list_itemsOnRequestBoard[i].SetActive(true);
			list_itemsOnRequestBoard[i].name="item_"+inAr_requests[i]+"_request";
			setItemTexture(list_itemsOnRequestBoard[i],inAr_requests[i]);
			list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().MakePixelPerfect();
			// Fits the icon after MakePixelPerfect. Landscape icons wider than 220 are scaled to
			// width 220, and portrait icons taller than 180 to height 180, keeping the ratio;
			// square icons stay as they are. Example: 330×150 gives ratio 0.667, so 220×100.
			if(list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width >list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height){
				if(list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width>220){
					float fl_TempRatio=220f/list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width;
					list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width=220;
					list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height=(int)(list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height*fl_TempRatio);
				}
			}else {
				if(list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width<list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height
				  &&list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height>180 ){
					float fl_TempRatio=180f/list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height;
					list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().height=180;
					list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width=(int)(list_itemsOnRequestBoard[i].transform.GetComponent<UISprite>().width*fl_TempRatio);
				}
			}
            AudioMgr.Instance().Play("s203_pop", AudioMgr.SOUND_TYPE.OtherSound, false);
			// The round becomes playable only after the last icon: the scroll buttons get press
			// handlers, and the arrow tweens and dragging on every item are enabled. The icons'
			// Animators are switched off a second later.
			if(i==5){
				UIEventListener.Get(leftBtn).onPress=buttonMoveL;
				UIEventListener.Get(rightBtn).onPress=buttonMoveR;
				gobj_BG.transform.GetComponent<bg>().setButtonTweenEnable(true);
				for(int j=0;j<this.transform.childCount;j++){
					list_Items[j].setDragObjectEnable(true);

				}
				StopCoroutine("createItemsOnRequestBoard");
				Invoke("DisableRequestBoardItemAnimator",1.0f);
			}
		}
	}

	void DisableRequestBoardItemAnimator()
	{
		for (int i = 0; i < list_itemsOnRequestBoard.Count; i++)
		{
			list_itemsOnRequestBoard[i].GetComponent<Animator>().enabled = false;	
		}

		// The scroll buttons become visible only here, one second after the last request icon.
		leftBtn.SetActive(true);
		rightBtn.SetActive(true);
        AudioMgr.Instance().Play("s203_pop", AudioMgr.SOUND_TYPE.OtherSound, false);
	}

	
	/// <summary>
	/// Forwards the press to the background and the actor, then tracks the flag. A release starts a
	/// 0.5 s delay before the flag clears, so a quick release and re-press keeps moving; a press
	/// cancels that delay and also the opposite direction.
	/// </summary>
	public void buttonMoveL(GameObject go,bool isPress){
		gobj_BG.GetComponent<bg>().buttonMoveL(isPress);
		com_donut.buttonMoveL(isPress);
		if(!isPress){
			StartCoroutine("setBo_isMoveLFalse");
		}else{
			bo_isMoveR=false;
			StopCoroutine("setBo_isMoveRFalse");
			bo_isMoveL=isPress;
			StopCoroutine("setBo_isMoveLFalse");
		}
	}
	
	public void buttonMoveR(GameObject go,bool isPress){
		gobj_BG.GetComponent<bg>().buttonMoveR(isPress);
		com_donut.buttonMoveR(isPress);
		if(!isPress){
			StartCoroutine("setBo_isMoveRFalse");
		}else{
			bo_isMoveL=false;
			StopCoroutine("setBo_isMoveLFalse");
			bo_isMoveR=isPress;
			StopCoroutine("setBo_isMoveRFalse");
		}
	}
	
	/// <summary>
	/// Clears bo_isMoveL after roughly 0.5 s of frames, unless buttonMoveL stops it by name first.
	/// </summary>
	IEnumerator setBo_isMoveLFalse(){
		float timer=0;
		while(timer<0.5f){
			yield return 0;
			timer+=Time.deltaTime;
		}
		bo_isMoveL=false;
		StopCoroutine("setBo_isMoveLFalse");
	}
	
	IEnumerator setBo_isMoveRFalse(){
		float timer=0;
		while(timer<0.5f){
			yield return 0;
			timer+=Time.deltaTime;
		}
		bo_isMoveR=false;
		StopCoroutine("setBo_isMoveRFalse");
	}
	
	/// <summary>
	/// Slides 17 local units per frame while world x is within [-4.3, 0]; the limit is checked
	/// before the step, so one step can pass it.
	/// </summary>
	void Update () {
		if(bo_isMoveL){
			if(this.transform.position.x<=0.0f){
				this.transform.localPosition+=vec3_MoveSpeed;
			}
		}
		if(bo_isMoveR){
			if(this.transform.position.x>=-4.3f){
				this.transform.localPosition-=vec3_MoveSpeed;
			}
		}
	}
	
	/// <summary>
	/// Called with the shelf index, the request slot and a position handed on to
	/// itemInTrolley.Init. The trolley copy is made before in_CountOfObject grows, so its place
	/// uses the count of earlier deliveries; the shelf item is hidden by zero scale, not destroyed.
	/// </summary>
	public void deletItem(GameObject go,int in_index,int in_indexOfRequest,Vector3 vec3_posWhenToNew){
		// Must come before the shelf item's scale is zeroed, because the trolley copy takes its
		// scale from it.
		createNewItemInTrolley(go,in_index,vec3_posWhenToNew);
		go.transform.localScale=Vector3.zero;
		list_marksOnRequestBoard[in_indexOfRequest].SetActive(true);
        AudioMgr.Instance().Play("s203_right", AudioMgr.SOUND_TYPE.OtherSound, false);
		in_CountOfObject++;

		if(in_CountOfObject==6){
			StartCoroutine("gameOver");
		}else{
			com_donut.rightItem();
		}
	}
	
	/// <summary>
	/// Locks input at once by stopping tweens and dragging, destroying the buttons and stopping the
	/// camera music. After about 1 s it plays the end sound and the actor's game-over reaction,
	/// then shows the button panel.
	/// </summary>
	IEnumerator gameOver(){
		gobj_BG.transform.GetComponent<bg>().setButtonTweenEnable(false);
		for(int i=0;i<this.transform.childCount;i++){
			list_Items[i].setDragObjectEnable(false);
		}
		Destroy(leftBtn);
		Destroy(rightBtn);
		gobj_camera.transform.GetComponent<AudioSource>().Stop();
		
        float timer = 0;
        while (timer < 1.0f)
        {
            yield return 0;
            timer += Time.deltaTime;
        }
        AudioMgr.Instance().Play("s203_end", AudioMgr.SOUND_TYPE.OtherSound, false);
		com_donut.gameOver();
		btnPanel.ShowPanel (3.0f);

	}
	
	void createNewItemInTrolley(GameObject gameObjectItem,int in_index,Vector3 vec3_posWhenToNew){
		// An empty holder under the trolley box is placed at x = 40 − 20×count, so the first
		// delivery sits at 40 and the sixth at −60.
		GameObject gameObjectTrolleyItem=new GameObject();
		gameObjectTrolleyItem.name="item"+in_index;
		gameObjectTrolleyItem.transform.parent=gobj_trolleyBox.transform;
		
		gameObjectTrolleyItem.transform.localScale=Vector3.one;
        gameObjectTrolleyItem.transform.localPosition = Vector3.zero;
		
		// The animated copy is loaded from Resources and parented to the holder, and the
		// itemInTrolley component added to it receives the shelf index.
		GameObject gobj_ani =(GameObject) Instantiate (Resources.Load("item_animation_0"));
		gobj_ani.name="item_"+in_index+"_animation";
		gobj_ani.transform.parent=gameObjectTrolleyItem.transform;	
		gameObjectTrolleyItem.transform.localPosition=new Vector3(40.0f-in_CountOfObject*20.0f,0.0f,0.0f);
		
		gobj_ani.AddComponent<itemInTrolley>();
		gobj_ani.GetComponent<itemInTrolley>().Init(in_index,vec3_posWhenToNew);
		
		gobj_ani.transform.localScale=gameObjectItem.transform.localScale;
		gobj_ani.transform.localPosition=Vector3.zero;
		gobj_ani.GetComponent<UISprite>().depth=5;
		gobj_ani.layer=gobj_trolleyBox.layer;
		
		list_ItemsInTolley.Add(gobj_ani);
		
		// Every earlier trolley item restarts its TweenPosition, and its delay grows by 0.005 s
		// each time, so an item gains 0.005 s once for every later delivery.
		for(int i=0;i<list_ItemsInTolley.Count-1;i++){
			list_ItemsInTolley[i].GetComponent<TweenPosition>().enabled=true;
			list_ItemsInTolley[i].GetComponent<TweenPosition>().ResetToBeginning();
			list_ItemsInTolley[i].GetComponent<TweenPosition>().delay+=0.005f;
		}

	}
	
	/// <summary>
	/// Loads the clip by Resources path; if it is missing, the call returns and leaves the source
	/// untouched. Looping is set after Play starts.
	/// </summary>
	public void PlaySoundByName(AudioSource audioSource, string clipName, bool isLoop)
	{
		AudioClip ac = Resources.Load(clipName) as AudioClip;
		if (ac == null)
		{
			return;
		}
		
		audioSource.clip = ac;
		audioSource.Play();
		audioSource.loop = isLoop;
	}
	
	public void setItemTexture(GameObject TempGameObject,int in_index){
		// Shelf indices 9–12 take their type from the round's shoe choice,
		// inAr_shoesType[index−9], overwriting in_type; index 10, for example, gets
		// inAr_shoesType[1].
		if(in_index>=9&&in_index<=12){
			list_Items[in_index].in_type=inAr_shoesType[in_index-9];
		}
		string sprite=string.Empty;
		switch(list_Items[in_index].in_type){
			case 0:
				sprite = "s203_jacket";
				break;
			case 1:
				sprite ="s203_jeans";
				break;
			case 2:
				sprite ="s203_sweater1";
				break;
			case 3:
				sprite = "s203_sweater2";
				break;
			case 4:
				sprite = "s203_hat";
				break;
			case 5:
				sprite = "s203_scarf";
				break;
			case 6:
				sprite = "s203_gloves";
				break;
			case 7:
				sprite = "s203_shoes1";
				break;
			case 8:
				sprite = "s203_shoes2";
				break;
			case 9:
				sprite = "s203_boots1";
				break;
			case 10:
				sprite = "s203_boots2";
				break;
			case 11:
				sprite = "s203_boots3";
				break;
			case 39:
				sprite = "s203_boots4";
				break;
			case 112:
				sprite = "s203_train";
				break;
			case 113:
				sprite = "s203_plane";
				break;
			case 114:
				sprite = "s203_bus";
				break;
			case 115:
				sprite = "s203_motorbike";
				break;
			case 116:
				sprite = "s203_doll2";
				break;
			case 117:
				sprite = "s203_doll1";
				break;	
			case 118:
				sprite = "s203_alien1";
				break;
			case 119:
				sprite = "s203_alien2";
				break;
			case 120:
				sprite = "s203_alien3";
				break;
			case 121:
				sprite = "s203_robot1";
				break;
			case 122:
				sprite = "s203_robot2";
				break;
			case 123:
				sprite = "s203_robot3";
				break;
			case 124:
				sprite = "s203_robot4";
				break;
			case 24:
				sprite = "s203_juice";
				break;
			case 25:
				sprite = "s203_water";
				break;
			case 26:
				sprite = "s203_cola";
				break;
			case 27:
				sprite = "s203_honey";
				break;
			case 28:
				sprite = "s203_cake2";
				break;
			case 29:
				sprite = "s203_cake1";
				break;
			case 30:
				sprite = "s203_icecream";
				break;
			case 31:
                sprite = "s203_watermelon";
				break;
			case 32:
				sprite = "s203_blueberry";
				break;
			case 33:
				sprite = "s203_lemon";
				break;
			case 34:
				sprite = "s203_strawberry";
				break;
			case 35:
				sprite = "s203_mango";
				break;
			case 36:
				sprite = "s203_grapes";
				break;
			case 37:
				sprite = "s203_peach";
				break;
			case 38:
				sprite = "s203_apple";
				break;
		}
		
        UISprite image = TempGameObject.GetComponent<UISprite>();
        image.spriteName = sprite;
	}
	
	public void ShowErrorAni ()
	{
		// Restarts the scale tween on each request icon whose inAr_requests entry is not -1.
		for (int i = 0; i < list_itemsOnRequestBoard.Count; i++) {
			if (inAr_requests[i] != -1) {
				list_itemsOnRequestBoard [i].GetComponent<TweenScale> ().ResetToBeginning ();
				list_itemsOnRequestBoard [i].GetComponent<TweenScale> ().Play ();	
			}
		}
	}
}
