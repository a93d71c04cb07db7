/*
 * Runs one juice round from colour choice to drinking, and repeats until JuiceMgr reports game
 * over. Choosing a colour swaps the choose panel for the fruit panel and machine. StartJuice
 * unlocks the crank, whose drags fill the glass. A full glass is copied out of the machine and the
 * straw panel appears. PutInDrinkingStraw supplies the drink, and holding it drains the glass. An
 * empty glass marks the colour complete, sends the glass off screen and reopens the choose panel.
 * That panel's reveal ends the game when the manager says so.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Juice : MonoBehaviour
{
	public TweenPosition tp_PlayerPos;
	public BtnPanel btnPanel;
	public HandTips handTip;
	public GameObject go_ChoosePanel;
	public GameObject go_FruitPanel;
	public GameObject go_DrinkingStrawPanel;
	public GameObject go_MachinePanel;
	public GameObject go_Handle;
	
	/// <summary>
	/// The drink object from the last PutInDrinkingStraw event. Once it is set, releasing a straw
	/// item restarts the tip.
	/// </summary>
	private GameObject go_Drink;
	/// <summary>
	/// The copy of the machine's glass made in OnJuiceOver. It is null between rounds.
	/// </summary>
	private GameObject go_Glass;
	public UISprite fruitWater;
	public UISprite waterStream;
	public UISprite machineMask;

	public Animator machineFace;

	public ParticleSystem particle;

	/// <summary>
	/// Four colour buttons show four of six colours per game. Of the six straw items, indices 0-2
	/// are muddlers and 3-5 are straws.
	/// </summary>
	private WaterItem[] waterItemS = new WaterItem[4];
	private DragDrinkingStraw[] strawS = new DragDrinkingStraw[6];

	private bool isDrinking = false;
	/// <summary>
	/// Counts backward crank steps, so the crank sound plays once every third step.
	/// </summary>
	int crankMoveCount = 0;

	private float oldZ;
	// Use this for initialization
	void Awake()
	{
		btnPanel.Init();
		Umeng.Analytics.PageBegin("juice");
		Umeng.GA.StartLevel("juice");

		// A render queue of 3200 draws the particle material later than the standard transparent
		// queue of 3000.
		particle.GetComponent<Renderer>().sharedMaterial.renderQueue = 3200;

		// Manager state is reset before listeners and panels are set up, so each load of the scene
		// starts a fresh game.
		JuiceMgr.Instance().ResetDefault();
		AudioMgr.Instance().Play("shoppingmall_bg_game", AudioMgr.SOUND_TYPE.BackgroundMusic, true);
		InitEvent();
		InitWaterItemS();
		InitJuice();
		InitDrinkingStraw();
		OpenChoosePanel(true);
	}

	void InitEvent()
	{
		EventMgr.Instance().AddListener<StartJuice>(OnStartJuice);
		EventMgr.Instance().AddListener<PutInDrinkingStraw>(OnPutInDrinkingStraw);
	}

	void OnDestroy()
	{
		Umeng.Analytics.PageEnd("juice");
		Umeng.GA.FinishLevel("juice");
		EventMgr.Instance().RemoveListener<StartJuice>(OnStartJuice);
		EventMgr.Instance().RemoveListener<PutInDrinkingStraw>(OnPutInDrinkingStraw);
	}

	void InitWaterItemS()
	{
		// Draws four distinct values from 1..6 without replacement. For example, from {1..6} index
		// 2 takes 3 and leaves {1,2,4,5,6}, so no two buttons share a colour. Buttons must be
		// named item0 to item3 under grid.
		List<int> valueSourceList = new List<int>();
		for(int i = 1; i < 7; i++)
		{
			valueSourceList.Add(i);
		}

		Transform grid = go_ChoosePanel.transform.FindChild("grid");
		for(int i = 0; i < waterItemS.Length; i++)
		{
			int index = Random.Range(0,valueSourceList.Count);
			int newValue = valueSourceList[index];
			valueSourceList.RemoveAt(index);

			waterItemS[i] = grid.FindChild("item" + i).GetComponent<WaterItem>();
			waterItemS[i].ColorType = (WATER_COLOR)newValue;
			waterItemS[i].Compelete = false;

			UIEventListener.Get(waterItemS[i].gameObject).onClick = WaterItemClicked;
		}
	}

	void InitJuice()
	{
		UIEventListener.Get(go_Handle).onDragStart = OnHandleDragStart;
		UIEventListener.Get(go_Handle).onDragEnd = OnHandleDragEnd;
		UIEventListener.Get(go_Handle).onDrag = OnNewHandleDrag;
	}

	void InitDrinkingStraw()
	{
		Transform grid = go_DrinkingStrawPanel.transform.FindChild("grid");
		for(int i = 0; i < strawS.Length; i++)
		{
			strawS[i] = grid.FindChild("item" + i).GetComponent<DragDrinkingStraw>();
			UIEventListener.Get(strawS[i].gameObject).onPress = OnDragItemPress;

			// Items 0-2 become muddlers and 3-5 become straws. OpenDrinkingStrawPanel points the
			// tip at strawS[3], the first straw.
			if(i < 3)
			{
				strawS[i].Init(handTip, i, false);
			}
			else
			{
				strawS[i].Init(handTip, i, true);
			}
		}
	}

	void OnDragItemPress(GameObject go, bool isPressed)
	{
		if(isPressed)
		{
			handTip.StopTip();
		}
		else
		{
			// Releasing restarts the tip only after a drink exists, that is, after a straw was
			// dropped.
			if(go_Drink != null)
			{
				handTip.StartTip();
			}
		}
	}

	void OnHandleDragStart(GameObject go)
	{
		machineFace.SetTrigger("juiceing");
		handTip.StopTip();
	}

	void OnHandleDragEnd(GameObject go)
	{
		// Ending a drag restarts the tip, then stops it again and returns early once juicing is
		// disabled.
		handTip.StartTip();
		if(JuiceMgr.Instance().juiceEnable == false)
		{
			handTip.StopTip();
			return;
		}
		waterStream.gameObject.SetActive(false);
		machineFace.SetTrigger("wait");
	}

	void OnNewHandleDrag(GameObject go, Vector2 pos)
	{
		// Resetting tmpTime keeps Update's idle face animation from firing while the user cranks.
		tmpTime = 0;
		oldZ = go_Handle.transform.localEulerAngles.z;
		Vector3 mousePos = Input.mousePosition;
		Vector3 screenPos = UICamera.mainCamera.WorldToScreenPoint(go_Handle.transform.position);

		Vector3 newPos = mousePos - screenPos;
		newPos = newPos.normalized;
		// Points the handle's up axis at the pointer, so the handle turns around its pivot after
		// the finger.
		go_Handle.transform.up = newPos;

		// Only a decrease in local Z counts. Each such drag event adds __SPEED, so 100 of them
		// fill an empty glass. Angles wrap at 360, so the step crossing 0 does not count.
		if(oldZ > go_Handle.transform.localEulerAngles.z)
		{
			crankMoveCount++;
			if(crankMoveCount == 3)
			{
				AudioMgr.Instance().Play("s206_work2", AudioMgr.SOUND_TYPE.OtherSound, false);
				crankMoveCount = 0;
			}

			if(JuiceMgr.Instance().juiceEnable)
			{
				waterStream.gameObject.SetActive(true);
				fruitWater.fillAmount += __SPEED;
				if(fruitWater.fillAmount >= 1)
				{
					OnJuiceOver();
				}
			}
		}
	}

	const float __SPEED = 0.01f;

	void OnFinalHandleDrag(GameObject go, Vector2 pos)
	{
		Vector3 target = go_Handle.transform.InverseTransformPoint(Input.mousePosition);
		float angle = Mathf.Atan2(target.x, target.z) * Mathf.Rad2Deg;
		go_Handle.transform.Rotate(0, 0, angle);
	}

	int tmpTime = 0;
	void Update()
	{
		// While the drink is held, the glass drains 0.01 per frame, so a full glass empties after
		// about 100 held frames.
		if(isDrinking)
		{
			fruitWater.fillAmount -= 0.01f;
			if(fruitWater.fillAmount <= 0)
			{
				GameCompelete();
			}
		}
		// Counts frames while juicing is enabled. After 200 frames without a drag, the face plays
		// a random idle trigger.
		if(JuiceMgr.Instance().juiceEnable)
		{
			tmpTime ++;
			if(tmpTime >= 200)
			{
				tmpTime = 0;
				int index = Random.Range(0,2);
				string ani = string.Empty;
				switch(index)
				{
				case 0:
					ani = "putin";
					break;
				case 1:
					ani = "end1";
					break;
				default:
					ani = "putin";
					break;
				}
				machineFace.SetTrigger(ani);
			}
		}
	}

	void OpenChoosePanel(bool isOpen)
	{
		// Opening reuses the panel's own tween with a 1 s delay and a target of y -1500, then
		// schedules the item reveals. Closing plays the tween in reverse. Either way the drop
		// sound plays after 1 s.
		if(isOpen)
		{
			Vector3 pos = Vector3.zero;
			pos.y = -1500;
			TweenPosition tp = go_ChoosePanel.GetComponent<TweenPosition>();
			tp.delay = 1;
			tp.to = pos;
			tp.Play();
			EnableWaterItems();
		}
		else
		{
			TweenPosition tp = go_ChoosePanel.GetComponent<TweenPosition>();
			tp.PlayReverse();
			tp.delay = 1;
		}
		StartCoroutine(PlaySoundDelay("s206_down",AudioMgr.SOUND_TYPE.OtherSound, 1));
	}	

	void EnableWaterItems()
	{
		for(int i = 0; i < waterItemS.Length; i++)
		{
			// Item i reveals at 2 + 0.2·i seconds, that is, 2.0, 2.2, 2.4 and 2.6. The last one
			// decides what follows.
			StartCoroutine(EnableOneWaterItem(i, 2+0.2f*i));
		}
	}

	IEnumerator EnableOneWaterItem(int index, float time)
	{
		yield return new WaitForSeconds(time);
		// Pending items replay their pop animation. Completed ones show their tick once, guarded
		// by isPlayCompeleteAniOk.
		if(waterItemS[index].Compelete == false)
		{
			waterItemS[index].PlayAni();
		}
		else
		{
			if(waterItemS[index].isPlayCompeleteAniOk == false)
			{
				AudioMgr.Instance().Play("s206_click1", AudioMgr.SOUND_TYPE.OtherSound,false);
				waterItemS[index].PlayCompeleteAni();
			}
		}
		// Runs only after the last reveal. It either shows the game-over player, or re-enables
		// clicks on pending items and points the tip at the first pending one.
		if(index == waterItemS.Length-1)
		{
			if(JuiceMgr.Instance().gameOver)
			{
				CreatGameOverPlayer();
			}
			else
			{
				for(int i = 0; i < waterItemS.Length; i++)
				{
					if(waterItemS[i].Compelete == false)
					{
						waterItemS[i].EnableClick(true);
					}
				}
				StartCoroutine(ShowHandTipForWaterItem(1));
			}
		}
	}

	IEnumerator ShowHandTipForWaterItem(float delay)
	{
		yield return new WaitForSeconds(delay);

		for(int i = 0; i < waterItemS.Length; i++)
		{
			if(waterItemS[i].Compelete == false)
			{
				handTip.BeginScale(waterItemS[i].transform.position);
				break;
			}
		}
	}

	IEnumerator ShowHandTipForFruitItem(float delay, GameObject startGo, GameObject targetGo)
	{
		handTip.StartTip();
		yield return new WaitForSeconds(delay);
		Vector3 newPos = targetGo.transform.position;
		newPos.y += 0.2f;

		handTip.BeginToTarget(startGo.transform.position, 1, newPos);
	}

	IEnumerator ShowHandTipForStraw(float delay, GameObject startGo, GameObject targetGo)
	{
		handTip.StartTip();
		yield return new WaitForSeconds(delay);
		Vector3 newPos = targetGo.transform.position;
		newPos.y += 0.5f;
		
		handTip.BeginToTarget(startGo.transform.position, 1, newPos);
	}

	IEnumerator ShowHandTipForHandle(float delay, GameObject startGo)
	{
		yield return new WaitForSeconds(delay);
		GameObject go = go_Handle.transform.FindChild("handleDemo").gameObject;
		handTip.BeginHandelTip(go);
		handTip.StartTip();
	}

	IEnumerator PlaySoundDelay(string name, AudioMgr.SOUND_TYPE type, float delay)
	{
		yield return new WaitForSeconds(delay);
		AudioMgr.Instance().Play(name, type, false);
	}

	void OpenFruitPanel(bool isOpen)
	{
		if(isOpen)
		{
			AudioMgr.Instance().Play("s206_wooddown", AudioMgr.SOUND_TYPE.OtherSound, false);
			Vector3 pos = Vector3.zero;
			pos.y = -1050;
			TweenPosition tp = TweenPosition.Begin(go_FruitPanel, 1 , pos);

			// Reuses a fruit still under slot fruit0 or fruit1, otherwise instantiates a dragFruit
			// prefab there, so each round starts with two fruits.
			Transform stuGrid = go_FruitPanel.transform.FindChild("fruitS");
			UISprite fruit0 = stuGrid.FindChild("fruit0").GetComponentInChildren<UISprite>();
			GameObject fruitAsset = Resources.Load("Prefabs/game4/dragFruit") as GameObject;
			if(fruit0 == null)
			{
				fruit0 = Instantiate(fruitAsset).GetComponent<UISprite>();
				fruit0.transform.parent = stuGrid.FindChild("fruit0");
				fruit0.transform.localPosition = Vector3.zero;
				fruit0.depth = 4;
				fruit0.GetComponent<DragFruit>().Init(handTip);
			}
			else
			{
				fruit0.GetComponent<DragFruit>().Init(handTip);
			}
			UISprite fruit1 = stuGrid.FindChild("fruit1").GetComponentInChildren<UISprite>();
			if(fruit1 == null)
			{
				fruit1 = Instantiate(fruitAsset).GetComponent<UISprite>();
				fruit1.transform.parent = stuGrid.FindChild("fruit1");
				fruit1.transform.localPosition = Vector3.zero;
				fruit1.depth = 4;
				fruit1.GetComponent<DragFruit>().Init(handTip);
			}
			else
			{
				fruit1.GetComponent<DragFruit>().Init(handTip);
			}
			// Needs at least two fruits for the chosen colour. The first two set the sprites.
			List<FRUIT_TYPE> fruits = JuiceMgr.Instance().GetCurrentColorFruit();
			fruit0.spriteName = UIMgr.GetFruitSpriteNameWithType(fruits[0]);
			fruit0.MakePixelPerfect();
			fruit1.spriteName = UIMgr.GetFruitSpriteNameWithType(fruits[1]);
			fruit1.MakePixelPerfect();

			StartCoroutine(ShowHandTipForFruitItem(2, stuGrid.FindChild("fruit0").gameObject, machineMask.gameObject));
		}
		else
		{
			TweenPosition tp = go_FruitPanel.GetComponent<TweenPosition>();
			tp.PlayReverse();
		}
	}

	void OpenDrinkingStrawPanel(bool isOpen)
	{
		if(isOpen)
		{
			AudioMgr.Instance().Play("s206_wooddown", AudioMgr.SOUND_TYPE.OtherSound, false);
			Vector3 pos = Vector3.zero;
			pos.y = -1380;
			TweenPosition tp = TweenPosition.Begin(go_DrinkingStrawPanel, 1, pos);

			StartCoroutine(ShowHandTipForStraw(2, strawS[3].gameObject, go_Glass));
		}
		else
		{
			TweenPosition tp = go_DrinkingStrawPanel.GetComponent<TweenPosition>();
			tp.PlayReverse();
			handTip.StopTip();
		}
	}

	void WaterItemClicked(GameObject go)
	{
		// Stores the chosen colour in JuiceMgr and tints the stream and the glass water. It then
		// disables every button, so one colour is chosen per round while the panels change.
		handTip.StopTip();
		WaterItem item = go.GetComponent<WaterItem>();
		if(item == null)
		{
			return;
		}

		AudioMgr.Instance().Play("s206_click1", AudioMgr.SOUND_TYPE.OtherSound, false);
		JuiceMgr.Instance().chooseColor = item.ColorType;
		waterStream.color = UIMgr.GetWaterColorWithType(JuiceMgr.Instance().chooseColor);
		fruitWater.color = UIMgr.GetWaterColorWithType(JuiceMgr.Instance().chooseColor);
		
		item.PlayAni();
		for(int i = 0; i < waterItemS.Length; i++)
		{
			waterItemS[i].EnableClick(false);
		}
		StartCoroutine(OpenFruitAndMachinePanel());
	}

	IEnumerator OpenFruitAndMachinePanel()
	{
		// The fruit panel and machine open 2 s after the choose panel starts closing.
		OpenChoosePanel(false);
		yield return new WaitForSeconds(2);
		OpenFruitPanel(true);
		OpenMachine(true);
	}

	IEnumerator OpenDrinkingStrawPanel()
	{
		yield return new WaitForSeconds(3);
		OpenDrinkingStrawPanel(true);
	}

	void OpenMachine(bool isOpen)
	{
		if(isOpen)
		{
			TweenPosition tp = TweenPosition.Begin(go_MachinePanel, 1, new Vector3(1250,0,0));
			tp.ignoreTimeScale = false;
			tp.delay = 0;
			go_MachinePanel.transform.FindChild("glass").gameObject.SetActive(true);
		}
		else
		{
			TweenPosition tp = go_MachinePanel.GetComponent<TweenPosition>();
			tp.delay = 2;
			tp.PlayReverse();
			go_MachinePanel.transform.FindChild("glass").gameObject.SetActive(false);
		}
	}

	void OnStartJuice(StartJuice e)
	{
		// The putin face plays on every event. Only when juicing is enabled does it unlock the
		// handle collider, close the fruit panel and move the tip to the handle.
		machineFace.SetTrigger("putin");
		if(JuiceMgr.Instance().juiceEnable)
		{
			handTip.StopTip();
			StartCoroutine(ShowHandTipForHandle(1, go_Handle));
			go_Handle.GetComponent<Collider>().enabled = true;
			OpenFruitPanel(false);
		}
	}

	void OnPutInDrinkingStraw(PutInDrinkingStraw e)
	{
		go_Drink = e.go_Value;
		if(go_Drink != null)
		{
			handTip.StopTip();
		}
		StartCoroutine(ShowDrinkTouch(1.5f));
	}

	IEnumerator ShowDrinkTouch(float time)
	{
		yield return new WaitForSeconds(time);
		go_Drink.SetActive(true);
		if(go_Drink != null)
		{
			UIEventListener.Get(go_Drink).onPress = OnDrinkClicked;
		}
		handTip.BeginDrinkTip(go_Drink);
		handTip.StartTip();
	}

	void OnDrinkClicked(GameObject go, bool isPressed)
	{
		isDrinking = isPressed;
		if(isDrinking)
		{
			AudioMgr.Instance().Play("s206_drink1", AudioMgr.SOUND_TYPE.OtherSound, false);
			AudioMgr.Instance().Play("s206_drink2", AudioMgr.SOUND_TYPE.OtherSound, true);
			handTip.StopTip();
		}
		else
		{
			AudioMgr.Instance().Stop("s206_drink2");
			handTip.StartTip();
		}
	}

	void OnJuiceOver()
	{
		// Juicing is disabled first, so further drags no longer fill and Update's idle loop stops.
		particle.Play();
		JuiceMgr.Instance().juiceEnable = false;
		string ani = Random.Range(0,2) == 0 ? "end1" : "end2";
		machineFace.SetTrigger(ani);
		waterStream.gameObject.SetActive(false);
		go_Handle.GetComponent<Collider>().enabled = false;
		AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);

		// Copies the machine's glass under this object at the same world position and scale before
		// OpenMachine(false) hides the original.
		go_Glass = NGUITools.AddChild(this.gameObject, go_MachinePanel.transform.FindChild("glass").gameObject);
		go_Glass.name = "glass";
		go_Glass.transform.position = go_MachinePanel.transform.FindChild("glass").position;
		go_Glass.transform.localScale = go_MachinePanel.transform.FindChild("glass").localScale;

		OpenMachine(false);

		// Redirects fruitWater to the copy's water sprite, which keeps the full fill, so draining
		// acts on the copy.
		fruitWater = go_Glass.transform.FindChild("water").GetComponent<UISprite>();

		TweenScale ts = TweenScale.Begin(go_Glass, 1 , new Vector3(0.8f,0.8f,1));
		Vector3 newPos = go_Glass.transform.localPosition;
		newPos.y += 200;
		TweenPosition tp = TweenPosition.Begin(go_Glass, 1, newPos);
		// The copy scales to 0.8 and rises 200 units after 2 s. The straw panel opens after 3 s.
		ts.delay = 2;
		tp.delay = 2;

		StartCoroutine(OpenDrinkingStrawPanel());
	}

	void GameCompelete()
	{
		// Called from Update when the fill reaches zero. Clearing isDrinking stops further
		// draining, so it runs once per drink.
		handTip.StopTip();
		AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
		StartCoroutine(PlaySoundDelay("s206_drinkover",AudioMgr.SOUND_TYPE.OtherSound, 0));
		string voice = string.Empty;
		// The voice line depends on the player type. Any other type leaves voice empty.
		switch(MainGameMgr.Instance().playerType)
		{
		case(PlayerType.Donut):voice = "s206_speak_donut_drink";break;
		case(PlayerType.Cat):voice = "s206_speak_cat_drink";break;
		case(PlayerType.Mouse):voice = "s206_speak_mouse_drink";break;
		case(PlayerType.Rabbit):voice = "s206_speak_rabbit_drink";break;
		}
		StartCoroutine(PlaySoundDelay(voice, AudioMgr.SOUND_TYPE.ManSound, 2));
		isDrinking = false;
		go_Drink.SetActive(false);
		go_Drink.GetComponent<Collider>().enabled = false;

		JuiceMgr.Instance().CompeleteOne();

		StartCoroutine(GlassAndPanelMove(2));
	}

	IEnumerator GlassAndPanelMove(float time)
	{
		yield return new WaitForSeconds(time);
		OpenDrinkingStrawPanel(false);

		// Slides the glass to x -2000 at its current height. GlassTPAniOver then destroys it and
		// starts the next round.
		TweenPosition.Begin(go_Glass, 1, new Vector3(-2000,go_Glass.transform.localPosition.y,0)).AddOnFinished(GlassTPAniOver);
	}

	void GlassTPAniOver()
	{
		Destroy(go_Glass);
		ResetDefault();
		OpenChoosePanel(true);
	}

	void CreatGameOverPlayer()
	{
		// Slides the player holder in, attaches the game-over character loaded by name from
		// Resources, and shows the buttons 3 s after the slide finishes.
		tp_PlayerPos.AddOnFinished(ShowPlayer);
		tp_PlayerPos.Play();
		
		GameObject asset = Resources.Load( MainGameMgr.Instance().GetGameOverPlayerResourecName()) as GameObject;
		GameObject go = GameObject.Instantiate(asset);
		GameOverPlayerController ctrl = go.GetComponent<GameOverPlayerController>();
		go.transform.parent = tp_PlayerPos.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		ctrl.Play1Ani();
	}

	void ShowPlayer()
	{
		btnPanel.ShowPanel(3);
	}

	void ResetDefault()
	{
		// Marks the button whose colour was just made as complete. The next reveal then shows its
		// tick and leaves it unclickable.
		for(int i = 0; i < waterItemS.Length; i++)
		{
			if(waterItemS[i].ColorType == JuiceMgr.Instance().chooseColor)
			{
				waterItemS[i].Compelete = true;
			}
		}

		JuiceMgr.Instance().chooseColor = WATER_COLOR.NULL;
		go_Glass = null;
		// Points fillAmount back at the machine's own glass, because GlassTPAniOver has just
		// destroyed the copied glass.
		fruitWater = go_MachinePanel.transform.FindChild("glass").FindChild("water").GetComponent<UISprite>();
		fruitWater.fillAmount = 0;
		handTip.ResetDefault();
	}
}
