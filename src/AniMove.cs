/*
 * Moves the character's transform along x while its Animator's base layer is in the walk state,
 * then, three seconds after a walking frame, sets the run speed to zero and switches on Cheer.
 */
using UnityEngine;

public class AniMove : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		}


	//在Update()和LateUpdate()函数之间调用到动画驱动的时候触发，在这里驱动根运动的时候，可以按精确的帧率来更新游戏中的其他事件。
    void OnAnimatorMove()
       {
		Animator MyAnimator = this.GetComponent<Animator> ();
		AnimatorStateInfo animatorstateinfo = MyAnimator.GetCurrentAnimatorStateInfo (0);

		if(MyAnimator && animatorstateinfo.IsName("s207_act_donut_walk"))
		{
		Vector3 RightPos = this.transform.position;

		MyAnimator.SetFloat("Runspeed",3);

		// Distance is speed times frame time, so at 60 fps about 3 × 0.0167 ≈ 0.05 units per
		// frame.
		RightPos.x += MyAnimator.GetFloat("Runspeed")*Time.deltaTime;

		this.transform.position = RightPos;


		Invoke("Jump",3);//跳
		
		}


	}

//让甜甜圈跳起来。
	void Jump()
		{
		Animator jumpani = this.gameObject.GetComponent<Animator> ();
		jumpani.SetFloat("Runspeed",0);
		jumpani.SetBool("Cheer",true);
		}


}
