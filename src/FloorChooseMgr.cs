/*
 * Tracks the current floor and elevator height, looks up per-floor flags, and builds the
 * floor-choice animation path for the selected player type. Unlocking clears the main game lock
 * and announces it through EventMgr.
 */
using UnityEngine;

public class FloorChooseMgr{

	public int currentFloor;
	public int elevatorHeight;

	private bool[] floorLockS = new bool[7]{false,false,true,true,true,false,true};

	private static FloorChooseMgr m_Instance = null;
	public static FloorChooseMgr Instance(){
		if(m_Instance == null){
			m_Instance = new FloorChooseMgr();
		}
		return m_Instance;
	}	

	/// <summary>
	/// floorNumer must be 0 to 6; any other value throws IndexOutOfRangeException.
	/// </summary>
	public bool GetFloorLock(int floorNumer){
		return floorLockS[floorNumer];
	}

	/// <summary>
	/// 获取层动画 以玩家类型区分
	/// </summary>
	/// <returns>The floor choose player resourec name.</returns>
	public string GetFloorChoosePlayerResourecName(){

		// For example, PlayerType.Cat gives AniPrefabs/FloorChoose/floorCat; a player type without
		// a case returns only the folder path.
		string str = GameResourcePath.str_FloorPlayerPath;
		switch(MainGameMgr.Instance().playerType){
		case PlayerType.Donut:
			str+="floorDonut";
			break;
		case PlayerType.Cat:
			str+="floorCat";
			break;
		case PlayerType.Mouse:
			str+="floorMouse";
			break;
		case PlayerType.Rabbit:
			str+="floorRabbit";
			break;
		}
		return str;
	}

	/// <summary>
	/// 界面全部解锁
	/// </summary>
	public void UnluckGame(){
		// The per-floor flags in floorLockS are not changed here.
		MainGameMgr.Instance().gameLock = false;
		EventMgr.Instance().Raise(FloorUnlockEvent.CreatNewObject(true));
	}
}
