/*
 * Defines the EventArgs types the game raises and a shared event hub, keyed by event type, that
 * dispatches them. Each event class carries at most one payload field and is built through its
 * static CreatNewObject factory. AddListener registers listeners per EventArgs subclass and
 * combines them into one multicast delegate for that type. Raise, called with an instance of the
 * same type, invokes all of them synchronously. The hub also keeps a static collider on the NGUI
 * root that is switched on to block clicks and off to allow them.
 */
using System;
using System.Collections.Generic;

public class FloorUnlockEvent:EventArgs{

	public bool bool_Value;

	public static FloorUnlockEvent CreatNewObject(bool aValue){
		FloorUnlockEvent aEvent = new FloorUnlockEvent();
		aEvent.bool_Value = aValue;
		return aEvent;
	}
}

/// <summary>
/// 完成物品放入事件
/// </summary>
public class PutItemOver:EventArgs{



	public static PutItemOver CreatNewObject(){
		PutItemOver aEvent = new PutItemOver();

		return aEvent;
	}
}

/// <summary>
/// 完成金钱放入事件
/// </summary>
public class PutMoneyOver:EventArgs{



	public static PutMoneyOver CreatNewObject(){
		PutMoneyOver aEvent = new PutMoneyOver();

		return aEvent;
	}
}

/// <summary>
/// 取出物品事件
/// </summary>
public class ItemOutput:EventArgs{

	public int int_Value;

	public static ItemOutput CreatNewObject(int aValue){
		ItemOutput aEvent = new ItemOutput();
		aEvent.int_Value = aValue;
		return aEvent;
	}
}

/// <summary>
/// 取出钱事件
/// </summary>
public class MoneyOutput:EventArgs{

	public int int_Value;

	public static MoneyOutput CreatNewObject(int aValue){
		MoneyOutput aEvent = new MoneyOutput();
		aEvent.int_Value = aValue;
		return aEvent;
	}
}

/// <summary>
/// 购物结束事件
/// </summary>
public class VendingCompeleteEvent:EventArgs{

	public static VendingCompeleteEvent CreatNewObject(){
		VendingCompeleteEvent aEvent = new VendingCompeleteEvent();
		return aEvent;
	}
}


/// <summary>
/// 开始榨果汁事件
/// </summary>
public class StartJuice:EventArgs{

	public static StartJuice CreatNewObject(){
		StartJuice aEvent = new StartJuice();
		return aEvent;
	}
}

/// <summary>
/// 某种饮料被选中事件
/// </summary>
public class PutInDrinkingStraw:EventArgs{

	public UnityEngine.GameObject go_Value;

	public static PutInDrinkingStraw CreatNewObject(UnityEngine.GameObject go){
		PutInDrinkingStraw aEvent = new PutInDrinkingStraw();
		aEvent.go_Value = go;
		return aEvent;
	}
}

/// <summary>
/// 选择棉花糖颜色事件
/// </summary>
public class ChooseBottleEvent:EventArgs{



	public static ChooseBottleEvent CreatNewObject(){
		ChooseBottleEvent aEvent = new ChooseBottleEvent();
		return aEvent;
	}
}

/// <summary>
/// 选择光的颜色事件
/// </summary>
public class ChooseLightEvent:EventArgs{

	public bool bool_Value;

	public static ChooseLightEvent CreatNewObject(bool aValue){
		ChooseLightEvent aEvent = new ChooseLightEvent();
		aEvent.bool_Value = aValue;
		return aEvent;
	}
}


/// <summary>
/// 选择棉花糖棒子颜色事件
/// </summary>
public class ChooseStaickEvent:EventArgs{



	public static ChooseStaickEvent CreatNewObject(){
		ChooseStaickEvent aEvent = new ChooseStaickEvent();
		return aEvent;
	}
}

/// <summary>
/// 拖动糖粉事件
/// </summary>
public class PowderEvent:EventArgs{

	public bool bool_Value;

	public static PowderEvent CreatNewObject(bool aValue){
		PowderEvent aEvent = new PowderEvent();
		aEvent.bool_Value = aValue;
		return aEvent;
	}
}

/// <summary>
/// 拖动糖粉速度加大
/// </summary>
public class AccelerationEvent:EventArgs{

	public bool bool_Value;

	public static AccelerationEvent CreatNewObject(bool aValue){
		AccelerationEvent aEvent = new AccelerationEvent();
		aEvent.bool_Value = aValue;
		return aEvent;
	}
}

/// <summary>
/// 制作棉花糖完成事件
/// </summary>
public class MakeFairyFlossOKEvent:EventArgs{



	public static MakeFairyFlossOKEvent CreatNewObject(){
		MakeFairyFlossOKEvent aEvent = new MakeFairyFlossOKEvent();
		return aEvent;
	}
}

/// <summary>
/// 棉花糖制作完成事件
/// </summary>
public class FairyFlossGameOverEvent:EventArgs{



	public static FairyFlossGameOverEvent CreatNewObject(){
		FairyFlossGameOverEvent aEvent = new FairyFlossGameOverEvent();
		return aEvent;
	}
}

/// <summary>
/// 激活游戏交互
/// </summary>
public class ActiveGameBoxEvent:EventArgs{



	public static ActiveGameBoxEvent CreatNewObject(){
		ActiveGameBoxEvent aEvent = new ActiveGameBoxEvent();
		return aEvent;
	}
}


/// <summary>
/// 游戏通关
/// </summary>
public class GameRoomCompeleteEvent:EventArgs{



	public static GameRoomCompeleteEvent CreatNewObject(){
		GameRoomCompeleteEvent aEvent = new GameRoomCompeleteEvent();
		return aEvent;
	}
}


public class EventMgr {

	private static UnityEngine.BoxCollider clickEvent;

	/// <summary>
	/// The key is the exact type argument T, so listeners for a base class are not called when a
	/// derived event is raised, and the reverse also holds.
	/// </summary>
	private readonly Dictionary<Type, Delegate> _delegates = new Dictionary<Type, Delegate>();

	private static EventMgr m_Instance = null;
	public static EventMgr Instance(){
		if(m_Instance == null){
			m_Instance = new EventMgr();
		}
		return m_Instance;
	}

	public delegate void EventDelegate<T>(T e) where T : EventArgs;

	/// <summary>
	/// Adding the same listener twice puts it in the invocation list twice, so it then runs twice
	/// for each Raise.
	/// </summary>
	public void AddListener<T>(EventDelegate<T> listener) where T : EventArgs
	{
		Delegate existingDelegate;
		if (_delegates.TryGetValue(typeof(T), out existingDelegate))
		{
			// Combine appends, so listeners run in the order they were added.
			_delegates[typeof(T)] = Delegate.Combine(existingDelegate, listener);
		}
		else
		{
			_delegates[typeof(T)] = listener;
		}
	}
	
	public void RemoveListener<T>(EventDelegate<T> listener) where T : EventArgs
	{
		Delegate existingDelegate;
		if (_delegates.TryGetValue(typeof(T), out existingDelegate))
		{
			// Remove drops the last matching occurrence; if the listener was never added, the
			// delegate comes back unchanged.
			Delegate currentDel = Delegate.Remove(existingDelegate, listener);
			// An empty result removes the key, so a later Raise finds nothing and does no work.
			if (currentDel == null)
			{
				_delegates.Remove(typeof(T));
			}
			else
			{
				_delegates[typeof(T)] = currentDel;
			}
		}
	}
	
	/// <summary>
	/// T comes from the argument's compile-time type. Raising an event through a variable typed as
	/// EventArgs therefore looks up the EventArgs key, not the concrete event class.
	/// </summary>
	public void Raise<T>(T e) where T : EventArgs
	{
		if (e == null)
		{
			throw new ArgumentNullException("e");
		}
		Delegate del;
		if (_delegates.TryGetValue(typeof(T), out del))
		{
			// Entries are stored under typeof(T) only by AddListener<T>, so this cast yields the
			// combined delegate. Listeners run before Raise returns, and an exception from one
			// stops the rest.
			var callback = del as EventDelegate<T>;
			
			if (callback != null)
			{
				callback(e);
			}
		}
	}

	/// <summary>
	/// 当人物播放动画时,不能被点击
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	public static void EnableClickEvent(bool isEnable){

		// Built once and cached in a static field. It needs a GameObject named "UI Root" with a
		// UIRoot component, and the added collider is sized to that root's manual width and
		// height.
		if(clickEvent == null){
			UIRoot ro = UnityEngine.GameObject.Find("UI Root").GetComponent<UIRoot>();
			NGUITools.AddWidgetCollider(ro.gameObject);
			clickEvent = ro.GetComponent<UnityEngine.BoxCollider>();
			clickEvent.center = new UnityEngine.Vector3(0,0,-50);
			clickEvent.size = new UnityEngine.Vector3(ro.manualWidth,ro.manualHeight,0);
		}

		// The flag is inverted: passing false turns the collider on, and passing true turns it
		// off.
		clickEvent.enabled = !isEnable;
	}
}
