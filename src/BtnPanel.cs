/*
 * A hidden end-of-game panel with replay and return buttons. Init hides it and wires the clicks;
 * each click waits 0.2 s, plays a sound and hands control to LoadingMgr. ShowPanel activates it,
 * shows the mask after a delay and slides the panel in.
 */
using UnityEngine;
using System.Collections;

public class BtnPanel : MonoBehaviour {

	public GameObject go_Replay;
	public GameObject go_Return;
	public UI2DSprite mask;
	public void Init()
	{
		this.gameObject.SetActive(false);
		UIEventListener.Get(go_Replay).onClick = OnReplayBtnClick;
		UIEventListener.Get(go_Return).onClick = OnReturnBtnClick;
	}

	void OnReplayBtnClick(GameObject go)
	{
		StartCoroutine(LoadingReplay());
	}

	IEnumerator LoadingReplay()
	{
		yield return new WaitForSeconds(0.2f);
		AudioMgr.Instance().Play("pub_botton",AudioMgr.SOUND_TYPE.OtherSound, false);
		LoadingMgr.Instance().ReplayGame();
	}

	void OnReturnBtnClick(GameObject go)
	{
		StartCoroutine(LoadingReturn());
	}

	IEnumerator LoadingReturn()
	{
		yield return new WaitForSeconds(0.2f);
		AudioMgr.Instance().Play("pub_botton",AudioMgr.SOUND_TYPE.OtherSound, false);
		LoadingMgr.Instance().PlayReturnFloor();
	}
	
	public void ShowPanel(float delay)
	{
		this.gameObject.SetActive(true);
		StartCoroutine(ShowPanelDelay(delay));
	}

	IEnumerator ShowPanelDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		mask.gameObject.SetActive(true);
		Vector3 pos = this.transform.localPosition;
		// The target is relative to the current local position, so a panel at y 800 ends at y 0
		// after the 0.5 s tween.
		pos.y -= 800;
		TweenPosition.Begin(this.gameObject, 0.5f,pos);
	}
}
