/*
 * Runs the vending-machine level as a chain of stages: stock the shelves by dragging goods, price
 * them by dragging tags, then buy by tapping a slot and feeding cash. A stage ends when an event
 * handler finds no in-stock MachineSurface still empty; tween callbacks then slide one list out
 * and the next one in. VendingMachineMgr holds the shared purchase state and raises the output and
 * completion events handled here. Listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
public class VendingMachine : MonoBehaviour 
{
	/// <summary>
	/// The array length sets how many slots exist, and InitMachineSurface keeps at most nine of
	/// them in stock.
	/// </summary>
	public MachineSurface[] machineSurfaceS = new MachineSurface[9];
	private List<DragItem> list_DragItem = new List<DragItem>();
	private List<DragMoney> list_DragMoney = new List<DragMoney>();
	public CashItem[] cashItemS = new CashItem[3];
	public UIRoot uiRoot;
	public GameObject prefab_MoneyItem;
	public GameObject prefab_DragItem;
	public UIScrollView scrollViewItem;
	public UIScrollView scrollViewMoney;
	public UIGrid ItemListGrid;
	public UIGrid moneyListGrid;
	public GameObject go_Machine;
	public GameObject go_DragItemList;
	public GameObject go_MoneyList;
	public Transform trans_TV;
	public UISprite lightText;
	public UISprite priceInTV;
	public Transform trans_MoneyIn1;
	public Transform trans_MoneyIn2;
	public Transform trans_ItemOut;
	public Animator lightAnimator;
	public WalletAnimatorEvent wallet;
	public GetItemAniEvent getItemAni;

	public UIAtlas widgetAtlas;
    public UISprite playerHand;
	public BtnPanel btnPanel;
	public TweenPosition tp_PlayerPos;

	/// <summary>
	/// Set one second after a list slides in; Update then scrolls that list until its bar is full.
	/// </summary>
	bool isPlayScrollItemAni;
	bool isPlayScrollMoneyAni;

	void Awake()
	{
        Umeng.Analytics.PageBegin("vendingmachine");  
		 Umeng.GA.StartLevel("vendingmachine");
		// Reset each time the scene loads; OnCompelete ends the level when this reaches 3.
		VendingMachineMgr.Instance().currentCompelete = 0;

		btnPanel.Init();
		
        playerHand.spriteName = VendingMachineMgr.Instance().GetVendingPlayerHandResourecName();
        playerHand.MakePixelPerfect();

		AudioMgr.Instance().Play("shoppingmall_bg_game",AudioMgr.SOUND_TYPE.BackgroundMusic,true);
		LoadingMgr.Instance().landScape = true;
		InitDragItem();
		InitMoneyItem();
		InitCahItem();
		
		
		InitMachineSurface();
		InitEvent();
		LionTPAniPlayOver();
	}
	void PlayScrollItemAni()
	{
		isPlayScrollItemAni =true;
	}
	void PlayScrollMoneyAni()
	{
		isPlayScrollMoneyAni = true;
	}
	void Update()
	{
		// Adds 0.01 per frame, so a bar starting at 0 takes 100 frames. Only then are the list's
		// colliders enabled, so nothing can be dragged mid-scroll.
		if(isPlayScrollItemAni)
		{
			scrollViewItem.verticalScrollBar.value += 0.01f;
			if(scrollViewItem.verticalScrollBar.value >= 1.0f)
			{
				isPlayScrollItemAni = false;
				for(int i = 0;i < list_DragItem.Count;i++)
				{
					list_DragItem[i].EnableCollider(true);
				}
				scrollViewItem.transform.parent.GetComponent<Collider>().enabled = true;
			}
		}
        if(isPlayScrollMoneyAni)
        {
			scrollViewMoney.verticalScrollBar.value += 0.01f;
			if(scrollViewMoney.verticalScrollBar.value >= 1.0f)
			{
				isPlayScrollMoneyAni = false;
				for(int i = 0;i < list_DragMoney.Count;i++)
				{
					list_DragMoney[i].EnableCollider(true);
				}
				scrollViewMoney.transform.parent.GetComponent<Collider>().enabled = true;
			}
        }
	}
	void InitEvent()
	{
		EventMgr.Instance().AddListener<PutItemOver> (DragItemPutOn);
		EventMgr.Instance().AddListener<PutMoneyOver> (DragPricePutOn);
		EventMgr.Instance().AddListener<MoneyOutput> (MoneyOut);
		EventMgr.Instance().AddListener<ItemOutput> (ItemOut);
		EventMgr.Instance().AddListener<VendingCompeleteEvent> (OnCompelete);
	}
	void InitMachineSurface()
	{
		List<int> list_MachineBtnIndex = new List<int>();
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			list_MachineBtnIndex.Add(i);
		}
		// Drops random indices until nine remain: with 9 slots nothing is removed, and with 12,
		// three random ones go.
		for(int i = list_MachineBtnIndex.Count - 1;i > 8;i--)
		{
			int index = Random.Range(0,list_MachineBtnIndex.Count);
			list_MachineBtnIndex.RemoveAt(index);
		}
		// Every slot is first marked sold out, which disables both drop colliders. The kept slots
		// are then reopened and given the click handler.
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			machineSurfaceS[i].SoldOut = true;

		}
		for(int i = 0;i < list_MachineBtnIndex.Count;i++)
		{
			machineSurfaceS[list_MachineBtnIndex[i]].SoldOut = false;
			UIEventListener.Get(machineSurfaceS[list_MachineBtnIndex[i]].gameObject).onClick = MachineSurfaceClick;
		}
		
	}
	void InitCahItem()
	{
		for(int i = 0;i < cashItemS.Length;i++)
		{
			UIEventListener.Get(cashItemS[i].gameObject).onPress = CashItemPress;
		}
	}
	void OnDestroy()
	{
        Umeng.Analytics.PageEnd("vendingmachine"); 
        Umeng. GA.FinishLevel("vendingmachine");
		EventMgr.Instance().RemoveListener<PutItemOver> (DragItemPutOn);
		EventMgr.Instance().RemoveListener<PutMoneyOver> (DragPricePutOn);
		EventMgr.Instance().RemoveListener<MoneyOutput> (MoneyOut);
		EventMgr.Instance().RemoveListener<ItemOutput> (ItemOut);
		EventMgr.Instance().RemoveListener<VendingCompeleteEvent> (OnCompelete);
	}
	void InitDragItem()
	{
		List<int> list_Off = new List<int>();
		list_Off.Clear();
		// Creates 12 drag items alongside the type numbers 1 to 12.
		for(int i = 0;i < 12;i++)
		{
			list_Off.Add(i+1);
			GameObject dragItem = NGUITools.AddChild(ItemListGrid.gameObject,prefab_DragItem);
			DragItem shopItem = dragItem.transform.FindChild("dragItem").GetComponent<DragItem>();
			list_DragItem.Add(shopItem);
		}
		// Shuffle: each item, from the last one down, takes a random remaining number, which is
		// then removed. The 12 items therefore get distinct types in random order.
		for(int i = list_Off.Count - 1;i >= 0 ;i--)
		{
			int index = Random.Range(0,list_Off.Count);
			list_DragItem[i].SetItemType(((SHOP_ITEM_TYPE)(list_Off[index])));
			list_Off.RemoveAt(index);
		}
		ItemListGrid.repositionNow = true;
	}
	void InitMoneyItem()
	{
		for(int i = 0;i < 12;i++)
		{
			GameObject dragMoney = NGUITools.AddChild(moneyListGrid.gameObject,prefab_MoneyItem);
			DragMoney moneyItem = dragMoney.transform.FindChild("dragMoney").GetComponent<DragMoney>();
			// Tags carry the values 1 to 12 in order.
			moneyItem.Init(i + 1);
			list_DragMoney.Add(moneyItem);
		}
		moneyListGrid.repositionNow = true;
	}

	void DragItemPutOn(PutItemOver e)
	{
		AudioMgr.Instance().Play("h9_shiwu",AudioMgr.SOUND_TYPE.OtherSound,false);
		// Stocking is done once no in-stock slot still has an empty item position; sold-out slots
		// are ignored.
		bool isDown = true;
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut && machineSurfaceS[i].EmptyItem)
			{
				isDown = false;
				break;
			}
		}
		if(isDown)
		{
			PutItemCompelete();
		}
	}
	void DragPricePutOn(PutMoneyOver e)
	{
		// Same check for price tags, followed by either the completion sound or the ordinary drop
		// sound.
		bool isDown = true;
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut && machineSurfaceS[i].EmptyPriceTag)
			{
				isDown = false;
				break;
			}
		}
		if(isDown)
		{
			AudioMgr.Instance().Play("h9_jiaqianwancheng",AudioMgr.SOUND_TYPE.OtherSound,false);
			PutPriceCompelete();
		}
		else
		{
			AudioMgr.Instance().Play("h9_tuodongshiwu",AudioMgr.SOUND_TYPE.OtherSound,false);
		}
	}
	void PutItemCompelete()
	{
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut)
			{
				// Opens every in-stock price slot for dropping tags.
				machineSurfaceS[i].EmptyPriceTag = true;
			}
		}
		
		Vector3 v = go_DragItemList.transform.localPosition;
		v.y = -1400;
		// Slides the goods list down to y -1400 over one second; DragItemListMoveOver then brings
		// in the price list.
		TweenPosition.Begin(go_DragItemList,1.0f,v).AddOnFinished(DragItemListMoveOver);
		for(int i = 0;i <list_DragItem.Count;i++)
		{
			// Items already dropped have destroyed themselves, so null entries are skipped.
			if(list_DragItem[i] != null)
			{
				list_DragItem[i].EnableCollider(false);
			}
		}
	}
	void PutPriceCompelete()
	{
		for(int i = 0;i <list_DragMoney.Count;i++)
		{
			if(list_DragMoney[i] != null)
			{
				list_DragMoney[i].EnableCollider(false);
			}
		}
		Vector3 v = go_MoneyList.transform.localPosition;
		v.y = -1400;
		TweenPosition.Begin(go_MoneyList,1.0f,v).AddOnFinished(DragPriceListMoveOver);
	}
	void DragPriceListMoveOver()
	{
		// Moves the machine to x -460 and hides the price list; the purchase stage starts in
		// MachineMoveOver.
		Vector3 v = go_Machine.transform.localPosition;
		v.x = -460;
		TweenPosition.Begin(go_Machine.transform.parent.gameObject,1.0f,v).AddOnFinished(MachineMoveOver);

		go_MoneyList.SetActive(false);
	}

	void MachineMoveOver()
	{
		// Slots become tappable; their price slots close again and pulse with the active sprite to
		// prompt a tap.
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut)
			{
				machineSurfaceS[i].ActiveClickEvent(true);
			}
		}
		lightText.spriteName = "dadeng_0002";
		lightAnimator.SetTrigger("run");
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut)
			{
				machineSurfaceS[i].EmptyPriceTag = false;
				machineSurfaceS[i].PlayTweenScale(true);
				machineSurfaceS[i].SetPricePosState(true);
			}
		}
	}
	void DragItemListMoveOver()
	{
        // The money list slides up to y 0 while the goods list is hidden, and its scrolling starts
        // a second later.
        go_MoneyList.SetActive(true);
        Vector3 v = go_MoneyList.transform.localPosition;
        v.y = 00;
        TweenPosition.Begin(go_MoneyList,1.0f,v);

        go_DragItemList.SetActive(false);
        Invoke("PlayScrollMoneyAni",1.0f);
	}
    public void LionTPAniPlayOver()
    {
        // Slides the goods list to y 0 over one second, and one second later starts its
        // auto-scroll.
        go_DragItemList.SetActive(true);
        Vector3 v = go_DragItemList.transform.localPosition;
        v.y =0;
        TweenPosition.Begin(go_DragItemList,1.0f,v).ignoreTimeScale = false;
        Invoke("PlayScrollItemAni",1.0f);
    }
    void MachineSurfaceClick(GameObject go)
	{
		AudioMgr.Instance().Play("h9_dianjijiaqian",AudioMgr.SOUND_TYPE.OtherSound,false);
		// Every in-stock slot stops pulsing before the tapped one is checked.
		for(int i = 0;i < machineSurfaceS.Length;i++)
		{
			if(!machineSurfaceS[i].SoldOut)
			{
				machineSurfaceS[i].PlayTweenScale(false);
			}
		}
		MachineSurface ms = go.GetComponent<MachineSurface>();
		if(ms == null)
		{
			
			return;
		}
		// The chosen type and price go to the shared manager, where the cash handler and ItemOut
		// read them.
		VendingMachineMgr.Instance().chooseItem = ms.ItemType;
		VendingMachineMgr.Instance().itemMoney = ms.Price;
		ms.PlayClickAnimation();
		priceInTV.spriteName = UIMgr.GetPriceSpriteNameWithValue(ms.Price);
		priceInTV.MakePixelPerfect();
		priceInTV.gameObject.SetActive(true);
		priceInTV.GetComponent<TweenPosition>().enabled = true;
		wallet.Play(true);
		
	}
	void CashItemPress(GameObject go,bool isPressed)
	{
		if(isPressed)
		{
			// Presses are ignored until a slot has been picked (type value 0 means none), while
			// the manager needs no money, or while it blocks more input.
			if((int)VendingMachineMgr.Instance().chooseItem == 0)
			{
			
				return;
			}
			if(VendingMachineMgr.Instance().noNeedMoney)
			{
			
				return;
			}
			if(!VendingMachineMgr.Instance().continueMoneyIn)
			{
				return;
			}
			//将不可点击的按钮设置为不可点击
			for(int i = 0;i < machineSurfaceS.Length;i++)
			{
				if(!machineSurfaceS[i].SoldOut)
				{
					machineSurfaceS[i].ActiveClickEvent(false);
				}
			}
			CashItem cashItem = go.GetComponent<CashItem>();
			// Clones the pressed note over itself, then reparents the clone under uiRoot. Unity
			// keeps the world position when reparenting, so the clone starts where the note is.
			// Its scale tween is removed so it doesn't pulse in flight.
			GameObject shitItem = NGUITools.AddChild(go.transform.parent.gameObject,go);
			shitItem.transform.localPosition = go.transform.localPosition;
			shitItem.transform.parent = uiRoot.transform;
			DestroyImmediate(shitItem.GetComponent<TweenScale>());
			
			Vector3 v3 = Vector3.one;
			GameObject shit;
			// Notes of value 1 aim at trans_MoneyIn1, and all others aim at trans_MoneyIn2.
			if(cashItem.moneyValue != 1)
			{
				 shit = NGUITools.AddChild(trans_MoneyIn2.parent.gameObject,trans_MoneyIn2.gameObject);
				shit.transform.localPosition = trans_MoneyIn2.transform.localPosition;
				shit.transform.parent = uiRoot.transform;
			}
			else
			{
				 shit = NGUITools.AddChild(trans_MoneyIn2.parent.gameObject,trans_MoneyIn1.gameObject);
				shit.transform.localPosition = trans_MoneyIn1.transform.localPosition;
				shit.transform.parent = uiRoot.transform;
			}
			// A throwaway copy of the slot marker, reparented to uiRoot the same way, turns the
			// slot position into uiRoot local space, which is the moving clone's space. The copy
			// is destroyed once the position is read.
			v3 = shit.transform.localPosition;
			DestroyImmediate(shit);
			// The flying clone gets the slot's "half" child, its value, the target and the
			// manager's OutputMoney as its finish callback. The manager records the inserted value
			// right away.
			InputMoneyEvent inputMoneyPiont = shitItem.AddComponent<InputMoneyEvent>();
			if(cashItem.moneyValue != 1)
			{
				inputMoneyPiont.Init(trans_MoneyIn2.FindChild("half").gameObject);
			}
			else
			{
				inputMoneyPiont.Init(trans_MoneyIn1.FindChild("half").gameObject);
			}
			inputMoneyPiont.moneyValue = cashItem.moneyValue;
			inputMoneyPiont.MoveToTarget(v3);
			inputMoneyPiont.AddOnFinished(VendingMachineMgr.Instance().OutputMoney);
			VendingMachineMgr.Instance().InputMoney(cashItem.moneyValue);
		
		}
	}
	
	void ItemOut(ItemOutput e)
	{
		// Clears whatever the output tray still holds, walking backwards so the child indices stay
		// valid as each one is destroyed immediately.
		for(int i = getItemAni.items.transform.childCount - 1;i >= 0;i--)
		{
			DestroyImmediate(getItemAni.items.transform.GetChild(i).gameObject);
		}
		wallet.Play(false);
		string sprite = UIMgr.GetShopItemSpriteNameWithType(VendingMachineMgr.Instance().chooseItem);
		UISprite itemSprite = NGUITools.AddSprite(getItemAni.items,widgetAtlas,sprite);
		itemSprite.MakePixelPerfect();
		itemSprite.depth = - 1;
		getItemAni.PlayGetItemAni(true);
	}
	void MoneyOut(MoneyOutput e)
	{
		// Splits the change greedily into tens, fives and ones: 17 gives one ten, one five and two
		// ones.
		int outputMoney = e.int_Value;
		string sprite = string.Empty;
		int ten = 0;
		int five = 0;
		int one = 0;
		ten = outputMoney / 10;
		outputMoney %= 10;
		five = outputMoney / 5;
		outputMoney %= 5;
		one = outputMoney;
		GameObject out_Money = getItemAni.items;
		Vector3 v = Vector3.zero;
		// Tens and then fives stack upward 10 units apart from the tray origin, while ones run
		// sideways 20 apart from that same origin on a separate counter.
		for(int i = 0;i < ten;i++)
		{
			sprite = UIMgr.GetMoneyItemSpriteNameWithType(MONEY_ITEM_TYPE.TEN);
			UISprite money_Sprite = NGUITools.AddSprite(out_Money,widgetAtlas,sprite);
			money_Sprite.MakePixelPerfect();
			money_Sprite.depth = - 1;
			money_Sprite.transform.localPosition = v;
			v.y += 10;
		}
		for(int i = 0;i < five;i++)
		{
			sprite = UIMgr.GetMoneyItemSpriteNameWithType(MONEY_ITEM_TYPE.FIVE);
			UISprite money_Sprite = NGUITools.AddSprite(out_Money,widgetAtlas,sprite);
			money_Sprite.MakePixelPerfect();
			money_Sprite.depth = - 1;
			money_Sprite.transform.localPosition = v;
			v.y += 10;
		}
		Vector3 v2 = Vector3.zero;
		for(int i = 0;i < one;i++)
		{
			sprite = UIMgr.GetMoneyItemSpriteNameWithType(MONEY_ITEM_TYPE.ONE);
			UISprite money_Sprite = NGUITools.AddSprite(out_Money,widgetAtlas,sprite);
			money_Sprite.MakePixelPerfect();
			money_Sprite.depth = - 1;
			money_Sprite.transform.localPosition = v2;
			v2.x += 20;
		}
		getItemAni.PlayGetMoneyAni(true);
		// Hides the price shown on the screen once the change is paid out.
		priceInTV.gameObject.SetActive(false);
	}
	// 关卡完成
	void OnCompelete(VendingCompeleteEvent e)
	{	
		// For any count other than 3, the in-stock slots reopen and pulse for the next purchase;
		// at 3 the ending plays instead.
		if(VendingMachineMgr.Instance().currentCompelete != 3)
		{
			for(int i = 0;i < machineSurfaceS.Length;i++)
			{
				if(!machineSurfaceS[i].SoldOut)
				{
					machineSurfaceS[i].ActiveClickEvent(true);
					machineSurfaceS[i].PlayTweenScale(true);
				}
			}
		}
		else
		{
			CreatGameOverPlayer();
		}
	}

	void CreatGameOverPlayer()
	{
		// The player prefab is loaded from Resources under a name from MainGameMgr, then parented
		// under the tweened holder at its origin with unit scale and no rotation. The button panel
		// appears when the tween ends.
		tp_PlayerPos.AddOnFinished(ShowPlayer);
		tp_PlayerPos.Play();
		GameObject go = Resources.Load(MainGameMgr.Instance().GetGameOverPlayerResourecName()) as GameObject;
		GameObject goCopy = GameObject.Instantiate(go);
		GameOverPlayerController player = goCopy.GetComponent<GameOverPlayerController>();
		goCopy.transform.parent = tp_PlayerPos.transform;
		goCopy.transform.localPosition = Vector3.zero;
		goCopy.transform.localScale = Vector3.one;
		goCopy.transform.localRotation = Quaternion.identity;
		player.Play2Ani();
		
		
	}
	void ShowPlayer()
	{
		btnPanel.ShowPanel(3);
	}
	
}
