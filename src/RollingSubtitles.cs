/*
 * Animates a ring of 56 border lights, 14 on each side in the order left, up, right, down.
 * InitLightS must run before any Play call, because it fills lightS from children named light00 to
 * light13. Play(true, t) starts flashing for t seconds. During that time, Update calls RunLight2
 * every 0.15 seconds to swap two alternating colours. When the time runs out, Play(false) sets
 * every light back to the plain blue sprite.
 */
using UnityEngine;

/// <summary>
/// 走马灯.
/// </summary>
public class RollingSubtitles : MonoBehaviour {

	private bool lightIsRun;

	private int lightFirstIndex;

	public Transform trans_Up;
	public Transform trans_Left;
	public Transform trans_Right;
	public Transform trans_Down;
	
	private UISprite[] lightS = new UISprite[56];//所有灯

	private int lightNumber = 15;//每次亮灯数
	
	private float intervalTime = 0.15f;

	private float runTime = 2;

	private bool lightState;

	/// <summary>
	/// 播放.
	/// </summary>
	/// <param name="isPlay">If set to <c>true</c> is play.</param>
	/// <param name="playTime">Play time.</param>
	public void Play(bool isPlay,float playTime){
		// A new Play(true) call while lights are running resets the remaining time but keeps the
		// current flash interval.
		lightIsRun = isPlay;
		if (isPlay) {
			runTime=playTime;
		}

		if(!isPlay){
			SetLightDefault();
		}
		
	}
	
	void Update () {
		if (!lightIsRun) {
			return;
		}
		runTime-=Time.deltaTime;
		intervalTime-=Time.deltaTime;
		// The interval carries over between runs, so the first flash of a new run can happen
		// sooner than 0.15 seconds.
		if(intervalTime<=0){
			RunLight2();
		}
		if (runTime<=0) {
			Play(false,0);
		}
	}
	/// <summary>
	/// 初始化灯.
	/// </summary>
	public void InitLightS(){
		//左
		int index = 0;
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = trans_Left.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = trans_Left.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}
		//上
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = trans_Up.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = trans_Up.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}
		//右
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = trans_Right.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = trans_Right.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}	
		//下
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = trans_Down.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = trans_Down.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}	
		
		SetLightDefault ();
	}
	/// <summary>
	/// 设置灯的颜色.
	/// </summary>
	/// <returns>The light color.</returns>
	/// <param name="i">The index.</param>
	private string SetLightColor(int i){
		// The index is clamped to 0 to 3; for example, -1 gives the plain blue sprite and 7 gives
		// the second yellow sprite.
		if (i < 0) {
			i=0;
		}
		if (i > 3) {
			i=3;
		}
		string str = string.Empty;
		switch (i) {
		case 0:
			str="s207_light_blue";
			break;
		case 1:
			str="s207_light_blue_1";
			break;
		case 2:
			str="s207_light_yellow";
			break;
		case 3:
			str="s207_light_yellow_1";
			break;
		default:
			break;
		}

		return str;
	}

	/// <summary>
	/// 设置灯为默认.
	/// </summary>
	private void SetLightDefault(){
		for (int i = 0; i < lightS.Length; i++) {
			lightS[i].spriteName=SetLightColor(0);
		}
	}
	/// <summary>
	/// 走灯.
	/// </summary>
	private void RunLight(){
		intervalTime = 0.02f;
		lightFirstIndex++;
		if (lightFirstIndex >= lightS.Length) {
			lightFirstIndex = 0;
		}
		for (int i = 0; i < lightS.Length; i++) {
			lightS[i].spriteName=SetLightColor(0);
		}
		for (int i = 0; i < lightNumber; i++) {
			// Lit lights wrap around the ring; starting at index 50, lights 50 to 55 and then 0 to
			// 8 light up, 15 in all.
			if(i+lightFirstIndex>=lightS.Length){
				lightS[i+lightFirstIndex-lightS.Length].spriteName=SetLightColor(Random.Range(1,4));
			}else{
				lightS[i+lightFirstIndex].spriteName=SetLightColor(Random.Range(1,4));
			}
		}
	}
	/// <summary>
	/// 走灯2
	/// </summary>
	private void RunLight2(){
		intervalTime = 0.15f;
		// Each call flips the pattern; when lightState is true, even lights use sprite 1 and odd
		// lights use sprite 3, and the next call swaps them.
		lightState = !lightState;
		for (int i = 0; i < lightS.Length; i++) {
			if (lightState) {
				if(i%2==0){
					lightS[i].spriteName=SetLightColor(1);
				}else{
					lightS[i].spriteName=SetLightColor(3);
				}
			}else{
				if(i%2==0){
					lightS[i].spriteName=SetLightColor(3);
				}else{
					lightS[i].spriteName=SetLightColor(1);
				}
			}
		}
	}
}
