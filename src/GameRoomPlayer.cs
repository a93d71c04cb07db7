/*
 * Wraps the spawned player's Animator. Each PlayAnimation method fires a trigger, handles the
 * looping or one-shot sound, and records a state that GameRoom.Update reads to choose between
 * walking and climbing. Trigger contacts with objects named "box" or "over" are passed to
 * GameRoomMgr to open a floor's box or to finish the game. Init must run first because it finds
 * the Animator.
 */
using UnityEngine;

/// <summary>
/// 玩家类型.
/// </summary>
public class GameRoomPlayer : MonoBehaviour {

	public Animator AniController;

	string playerName = string.Empty;

 	public void Init(){

		AniController = GetComponentInChildren<Animator> ();
		// The name is always "rabbit", so the cheer clip is the rabbit one whatever character was
		// spawned.
		playerName = "rabbit";
	}

	void OnTriggerEnter2D(Collider2D co){

		if (co.name.Equals ("box")) {
			// A box counts only if its parent holds a GameRoomFloor, which becomes the box
			// GameRoomMgr opens.
			GameRoomFloor grf = co.transform.parent.GetComponent<GameRoomFloor>();
			if(grf!=null){
				GameRoomMgr.Instance().OpenGameBox(grf);
			}
		}else if(co.name.Equals("over")){
			GameRoomMgr.Instance().GameCompelete();
		}

	}

	/// <summary>
	/// 播放等待动画.
	/// </summary>
	public void PlayAnimationWait(){
		AniController.SetTrigger ("wait");
		state = GameRoomAnimalState.Wait;

		AudioMgr.Instance ().Stop (AudioMgr.SOUND_TYPE.OtherSound);
	}
	/// <summary>
	/// 播放走动动画.
	/// </summary>
	public void PlayAnimationWalk(){
		// The walk sound loops until another animation stops the OtherSound channel.
		AudioMgr.Instance ().Play ("s207_walk",AudioMgr.SOUND_TYPE.OtherSound,true);
		AniController.SetTrigger ("walk");
		state = GameRoomAnimalState.Walk;
	}
	/// <summary>
	/// 播放欢呼动画.
	/// </summary>
	public void PlayAnimationCheer(){

		AudioMgr.Instance ().Stop (AudioMgr.SOUND_TYPE.OtherSound);
		AudioMgr.Instance ().Play ("s207_speak_"+playerName+"_cheer", AudioMgr.SOUND_TYPE.ManSound, false);
		AniController.SetTrigger ("cheer");
		state = GameRoomAnimalState.Cheer;
	}
	/// <summary>
	/// 播放动画.
	/// </summary>
	public void PlayAnimationClimbup(){

		AudioMgr.Instance ().Stop (AudioMgr.SOUND_TYPE.OtherSound);
		AudioMgr.Instance ().Play ("s207_climb",AudioMgr.SOUND_TYPE.OtherSound,false);
		AniController.SetTrigger ("climbup");
		state = GameRoomAnimalState.climbup;
	}
	/// <summary>
	/// 设置隐藏.
	/// </summary>
	/// <param name="isHidden">If set to <c>true</c> is hidden.</param>
	public void SetHidden(bool isHidden){
		gameObject.SetActive (!isHidden);
	}
	private GameRoomAnimalState state;

	public GameRoomAnimalState GetState(){
		return state;
	}

}
