/*
 * Background half of the scrolling. It keeps its own move flags, with the same press and release
 * timing and the same x limits as Container, so both slide together when Container forwards button
 * presses. A press plays a looping walk clip through the pressed button's AudioSource and stops
 * the other's. Once setButtonTweenEnable(true) is called, Update pulses the right button at the
 * x=0 end and the left button at the -4.3 end.
 */
using UnityEngine;
using System.Collections;

public class bg : MonoBehaviour {
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject gobj_itemsContainer;
	
	public bool bo_isMoveL;
	public bool bo_isMoveR;
	
	private bool bo_isCanPlayTween;
	
	private Vector3 vec3_MoveSpeed;
	
	private Container container;
	
	// Use this for initialization
	void Start () {
		vec3_MoveSpeed=new Vector3(17.0f,0.0f,0.0f);
		bo_isMoveL=bo_isMoveR=false;
		bo_isCanPlayTween=false;
		container=gobj_itemsContainer.GetComponent<Container>();
	}
	
	public void setButtonTweenEnable(bool bo_Temp){
		bo_isCanPlayTween=bo_Temp;
	}
	
	/// <summary>
	/// A press stops the right button's walk loop and starts a looping walk clip on the left
	/// button's source through Container.PlaySoundByName. A release clears the flag and the sound
	/// after about 0.5 s.
	/// </summary>
	public void buttonMoveL(bool isPress){
		if(!isPress){
			StartCoroutine("setBo_isMoveLFalse");
		}else{
			bo_isMoveR=false;
			bo_isMoveL=isPress;
			StopCoroutine("setBo_isMoveLFalse");
			rightBtn.transform.GetComponent<AudioSource>().Stop();
			gobj_itemsContainer.GetComponent<Container>().PlaySoundByName(leftBtn.transform.GetComponent<AudioSource>(),"Audio/SuperMarket/s203_walk", true);
		}
	}
	
	public void buttonMoveR(bool isPress){
		if(!isPress){
			StartCoroutine("setBo_isMoveRFalse");
		}else{
			bo_isMoveL=false;
			bo_isMoveR=isPress;
			StopCoroutine("setBo_isMoveRFalse");
			leftBtn.transform.GetComponent<AudioSource>().Stop();
			gobj_itemsContainer.GetComponent<Container>().PlaySoundByName(rightBtn.transform.GetComponent<AudioSource>(),"Audio/SuperMarket/s203_walk", true);
		}
	}
	
	
	IEnumerator setBo_isMoveLFalse(){
		float timer=0;
		while(timer<0.5f){
			yield return 0;
			timer+=Time.deltaTime;
		}
		bo_isMoveL=false;
		leftBtn.transform.GetComponent<AudioSource>().Stop();
		StopCoroutine("setBo_isMoveLFalse");
	}
	
	IEnumerator setBo_isMoveRFalse(){
		float timer=0;
		while(timer<0.5f){
			yield return 0;
			timer+=Time.deltaTime;
		}
		bo_isMoveR=false;
		rightBtn.transform.GetComponent<AudioSource>().Stop();
		StopCoroutine("setBo_isMoveRFalse");
	}
	
	// Update is called once per frame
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
		
		//显示箭头
		if(this.transform.position.x>-0.01f){
			if(bo_isCanPlayTween){
				rightBtn.GetComponent<TweenScale>().enabled=true;
				if(bo_isMoveL){
					leftBtn.transform.GetComponent<AudioSource>().Stop();
				}
			}
		}else{
			if(bo_isCanPlayTween){
				rightBtn.GetComponent<TweenScale>().enabled=false;
				rightBtn.transform.localScale=Vector3.one;
			}
		}
	
		if(this.transform.position.x+4.3f<0.01f){
			if(bo_isCanPlayTween){
				leftBtn.GetComponent<TweenScale>().enabled=true;
				if(bo_isMoveR){
					rightBtn.transform.GetComponent<AudioSource>().Stop();
				}
			}
		}else{
			if(bo_isCanPlayTween){
				leftBtn.GetComponent<TweenScale>().enabled=false;
				leftBtn.transform.localScale=Vector3.one;
			}
		}

	}
}
