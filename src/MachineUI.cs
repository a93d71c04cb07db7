/*
 * Drives the coin-insert intro. Pressing a coin is accepted only when its name matches the first
 * entry in moneyS, and any other coin plays the wrong sound. The accepted coin stops its idle
 * scale tween, every coin collider is disabled and the coin moves to the mouth over one second.
 * MoneyTPAniOver then plays the insert animation and sounds, hides the coin, and after 3 seconds
 * activates gameRoom and deactivates this screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 机械UI场景.
/// </summary>
public class MachineUI : MonoBehaviour {
	public GameRoom gameRoom;
	public GameObject[] moneyS = new GameObject[3];
	private GameObject chooseMoney;//选择了
	 public Animator ani;
	public GameObject mouth;

	void Awake(){
		//播背景音乐
		AudioMgr.Instance().Play("shoppingmall_bg_game",AudioMgr.SOUND_TYPE.BackgroundMusic,true);
		for (int i = 0; i < moneyS.Length; i++){
			UIEventListener.Get (moneyS [i]).onPress = OnMoneyPressed;
		}
	}

	/// <summary>
	/// 当按键按下
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
	private void OnMoneyPressed(GameObject go,bool isPressed){
		if(isPressed){
			// The match is by name, so any coin named like moneyS[0] is accepted.
			if(go.name==moneyS[0].name){
				Umeng.Analytics.Event ("gamecentre1");  //统计事件
				chooseMoney=go;
				TweenScale ts=go.GetComponent<TweenScale>();
				ts.ResetToBeginning();
				ts.enabled=false;
				for (int i = 0; i < moneyS.Length; i++){
					// Disabling all coin colliders stops a second coin from being chosen while the
					// first one moves.
					moneyS[i].GetComponent<Collider>().enabled=false;
				}
				TweenPosition tp=TweenPosition.Begin(go, 1, mouth.transform.position,true);
				// The tween follows Time.timeScale rather than ignoring it.
				tp.ignoreTimeScale=false;
			}else{
				AudioMgr.Instance().Play("s207_wrong",AudioMgr.SOUND_TYPE.OtherSound,false);
			}
		}
	}
	
	public void MoneyTPAniOver(){
		AudioMgr.Instance().Play("s211_putin",AudioMgr.SOUND_TYPE.OtherSound,false);
		ani.SetTrigger("putIn");
		StartCoroutine(LoadingGameRoom(3));
		// The coin is hidden here, but the coroutine still runs because it belongs to this
		// component.
		chooseMoney.SetActive(false);
		AudioMgr.Instance().Play("s211_machineAll",AudioMgr.SOUND_TYPE.OtherSound,false);
	}

	IEnumerator LoadingGameRoom(float time){
		yield return new WaitForSeconds(time);
		gameRoom.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
