using UnityEngine;

/// <summary>
/// 走马灯.
/// </summary>
public class Marquee : MonoBehaviour {

	private bool lightIsRun;

	private int lightFirstIndex;

	private Transform trans_Lights;

	public GameObject btn;//按钮

	/// <summary>
	/// 56 lights, 14 on each of the four sides.
	/// </summary>
	private UISprite[] lightS = new UISprite[56];//所有灯

	private int lightNumber = 15;//每次亮灯数

	public GameObject sprite;//移动图

	private float bh;//移动图x轴

	public GameObject bg;//移动背景图

	private float by;//背景图y轴

	/// <summary>
	/// notClicked stays 1 until the button is clicked, so the lights only run after that click.
	/// </summary>
	private int notClicked = 1;

	private int stage = 1;

	/// <summary>
	/// This only decreases and is reset in RunLight. It never gates a step, so RunLight runs every
	/// frame.
	/// </summary>
	private float runTime = 0.02f;

	public GameObject prefab_Light;

	/// <summary>
	/// 开始.
	/// </summary>
	void Start () {

		trans_Lights = GameObject.Find ("lightS").transform;

		InitLightS ();

		UIEventListener.Get (btn).onClick = BtnClick;

		by = bg.transform.localPosition.y;
	}
	/// <summary>
	/// 按钮点击.
	/// </summary>
	/// <param name="btn">Btn.</param>
	void BtnClick(GameObject btn){
		notClicked = 0;

		if (lightIsRun) {
			return;
		}
		lightIsRun = true;
	}
	/// <summary>
	/// 当发生触发.
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnTriggerEnter(Collider collision){
		print ("tigger="+collision.gameObject.name);
	}

	void Update () {
		move ();
		if (!lightIsRun) {
			return;
		}
		runTime-=Time.deltaTime;
				if(notClicked==0){
							RunLight();
				}
	}
	/// <summary>
	/// 设置灯的颜色.
	/// </summary>
	/// <returns>The light color.</returns>
	/// <param name="i">The index.</param>
	public string SetLightColor(int i){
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
	/// 初始化灯.
	/// </summary>

	private void InitLightS(){
		Transform left = trans_Lights.FindChild ("light_left");
		Transform up = trans_Lights.FindChild ("light_up");
		Transform right = trans_Lights.FindChild ("light_right");
		Transform down = trans_Lights.FindChild ("light_down");
		int index = 0;
		// Children are named light00 to light13. Indices below 10 are zero-padded.
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = left.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = left.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = up.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = up.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = right.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = right.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}	
		for (int i = 0; i < 14; i++) {
			if (i < 10) {
				lightS [index] = down.FindChild ("light0" + i).GetComponent<UISprite> ();
			} else {
				lightS [index] = down.FindChild ("light" + i).GetComponent<UISprite> ();
			}
			index++;
		}	

		SetLightDefault ();
		// lightIsRun is true from the start, but nothing runs until notClicked becomes 0.
		lightIsRun = true;
	}
	/// <summary>
	/// 设置灯为默认.
	/// </summary>
	private void SetLightDefault(){
		for (int i = 0; i < lightS.Length; i++) {
			if(i%2==0){
				lightS[i].spriteName=SetLightColor(2);
			}else{
				lightS[i].spriteName=SetLightColor(0);
			}
		}
	}
	/// <summary>
	/// 走灯.
	/// </summary>
	private void RunLight(){
		runTime = 0.02f;
		lightFirstIndex++;
		if (lightFirstIndex >= lightS.Length) {
			lightFirstIndex = 0;
		}
		for (int i = 0; i < lightS.Length; i++) {
			lightS[i].spriteName=SetLightColor(0);
		}
		// The lit window of 15 lights wraps around the end of the array. For example, with first
		// index 50 it lights 50 to 55 and then 0 to 8.
		for (int i = 0; i < lightNumber; i++) {
			if(i+lightFirstIndex>=lightS.Length){
				lightS[i+lightFirstIndex-lightS.Length].spriteName=SetLightColor(Random.Range(1,4));
			}else{
				lightS[i+lightFirstIndex].spriteName=SetLightColor(Random.Range(1,4));
			}
		}
		// One full lap stops the run and restores the alternating default.
		if(lightFirstIndex == lightS.Length-1){
			lightIsRun=false;
			SetLightDefault();
		}
	}

	void move(){
		// Odd values of stage move the sprite left and then step the background down 489 per stage.
		// Even values move it right. stage++ switches direction.
		if (stage == 1||stage%2!=0) {
			
			Vector3 spritePos=sprite.transform.localPosition;
			bh=spritePos.x;
			if(spritePos.x<-260){
				
				Vector3 bgPos=bg.transform.localPosition;
				// Target y for this stage: by minus 489 times stage. For example, with stage 2 it is
				// by minus 978.
				float y=by-489*stage;
				if(bgPos.y>y){
					print(bgPos.y);
					bg.transform.Translate(Vector3.down*Time.deltaTime*1);
				}else{
					stage++;
				}
			}else{
				sprite.transform.Translate(Vector3.left*Time.deltaTime*1);
			}
		} else{
			Vector3 spritePos=sprite.transform.localPosition;
			bh=spritePos.x;
			if(spritePos.x>380){
				
				Vector3 bgPos=bg.transform.localPosition;
				float y=by-489*stage;
				if(bgPos.y>y){
					// Below y -2955 the background stops scrolling during a rightward stage.
					if(bgPos.y<-2955){
					}else{
						bg.transform.Translate(Vector3.down*Time.deltaTime*1);
					}
				}else{
					stage++;
				}
			}else{
				sprite.transform.Translate(Vector3.right*Time.deltaTime*1);
			}
		}
	}
	public void OnCollisionEnter(Collision collision) {
	}
}
