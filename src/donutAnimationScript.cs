using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the character's animations and voice lines, and rocks the trolley while walking. setActor
/// must run before any other public method, because it fills both name tables.
/// </summary>
public class donutAnimationScript : MonoBehaviour
{
	//Gameobject
	public GameObject gobj_container;
	public GameObject gobj_Trolley;

	//Component
	Container com_container;
	Animator com_animator;
	TweenRotation com_tweenRotation;

	string[] str_Name4Action;
	string[] str_Name4Sound;

	/// <summary>
	/// True while the matching arrow button is held. Update clears the flag once the container
	/// reaches that side's limit.
	/// </summary>
	bool bo_isMoveL, bo_isMoveR;

	void Start () 
	{
		bo_isMoveL = bo_isMoveR = false;

		//Comp Container
		com_container = gobj_container.GetComponent<Container>();
		
		//Comp Animator
		com_animator = transform.GetComponent<Animator>();

		//Comp TweenRotation
		com_tweenRotation = gobj_Trolley.GetComponent<TweenRotation>();
	}
	
	void Update () 
	{
		//actor animation change according to trolley horizontal position
		//if trolley on the left side, trigger donut's wait animation
		if(bo_isMoveL)
		{
			// Holding left ends once the container's x passes 0. The character then stands and the
			// trolley stops rocking.
			if(com_container.transform.position.x > 0)
			{
				com_animator.Play(str_Name4Action[0]);
				com_tweenRotation.enabled = false;
				bo_isMoveL = false;
			}
		}
		//if trolley on the right side, trigger donut's wait animation
		if(bo_isMoveR)
		{
			// Holding right ends at x -4.3 or below, mirroring the left limit.
			if(com_container.transform.position.x <= -4.3f)
			{
				com_animator.Play(str_Name4Action[0]);
				com_tweenRotation.enabled = false;
				bo_isMoveR = false;
			}
		}
	}

	/// <summary>
	/// Fills both tables for actor 0 to 3 and plays its greeting. Any other index leaves every
	/// entry null.
	/// </summary>
	public void setActor(int in_TempIndex)
	{
		str_Name4Action = new string[5];
		str_Name4Sound = new string[4];

		//index 0: wait, 1: walk, 2: error, 3: correct, 4: bye
		switch(in_TempIndex)
		{
		//index 0 donut
		case 0:
			str_Name4Action[0] = "s203_standby";
			str_Name4Action[1] = "s203_move";
			str_Name4Action[2] = "s203_error";
			str_Name4Action[3] = "s203_correct";
			str_Name4Action[4] = "s203_greet";

			str_Name4Sound[0] = "s203_speak_donut_greet";
			str_Name4Sound[1] = "s203_speak_donut_yes";
			str_Name4Sound[2] = "s203_speak_donut_no";
			str_Name4Sound[3] = "s203_speak_donut_bye";
		break;
		//index 1 rabbit
		case 1:
			str_Name4Action[0] = "s203_act_donut_wait";
			str_Name4Action[1] = "s203_act_donut_walk";
			str_Name4Action[2] = "s203_act_donut_no";
			str_Name4Action[3] = "s203_act_donut_greet";
			str_Name4Action[4] = "s203_act_donut_bye";

			str_Name4Sound[0] = "s203_speak_rabbit_greet";
			str_Name4Sound[1] = "s203_speak_rabbit_yes";
			str_Name4Sound[2] = "s203_speak_rabbit_no";
			str_Name4Sound[3] = "s203_speak_rabbit_bye";
		break;
		//index 2 cat
		case 2:
			str_Name4Action[0] = "s203_act_cat_wait";
			str_Name4Action[1] = "s203_act_cat_walk";
			str_Name4Action[2] = "s203_act_cat_no";
			str_Name4Action[3] = "s203_act_cat_greet";
			str_Name4Action[4] = "s203_act_cat_bye";

			str_Name4Sound[0] = "s203_speak_cat_greet";
			str_Name4Sound[1] = "s203_speak_cat_yes";
			str_Name4Sound[2] = "s203_speak_cat_no";
			str_Name4Sound[3] = "s203_speak_cat_bye";
		break;
		//index 3 mouse
		case 3:
			str_Name4Action[0] = "s203_act_mouse_wait";
			str_Name4Action[1] = "s203_act_mouse_walk";
			str_Name4Action[2] = "s203_act_mouse_no";
			str_Name4Action[3] = "s203_act_mouse_greet";
			str_Name4Action[4] = "s203_act_mouse_bye";

			str_Name4Sound[0] = "s203_speak_mouse_greet";
			str_Name4Sound[1] = "s203_speak_mouse_yes";
			str_Name4Sound[2] = "s203_speak_mouse_no";
			str_Name4Sound[3] = "s203_speak_mouse_bye";
		break;
		}
        AudioMgr.Instance().Play(str_Name4Sound[0], AudioMgr.SOUND_TYPE.ManSound, false);
	}

	//left arrow button event
	public void buttonMoveL(bool isPress)
	{
		bo_isMoveL = isPress;
		//if the button not press, trigger coroutine
		if(!isPress)
		{
			// Releasing while the other button is still held starts no return to standby.
			if(!bo_isMoveR) StartCoroutine("setBo_isMoveLFalse");
		}
		//if the button press, trigger actor's walk animation
		else
		{
			// Walking starts only inside the left limit. Pressing at the edge sets the flag but
			// plays nothing.
			if(com_container.transform.position.x <= 0)
			{
				com_animator.Play(str_Name4Action[1]);
				com_tweenRotation.enabled = true;
				
				// Cancels any pending standby from an earlier release, so the new walk is not cut
				// off 0.5 s later.
				StopCoroutine("setBo_isMoveRFalse");
				StopCoroutine("setBo_isMoveLFalse");
			}
		}
	}

	//right arrow button event
	public void buttonMoveR(bool isPress)
	{
		bo_isMoveR = isPress;
		//if the button not press, trigger coroutine
		if(!isPress)
		{
			if(!bo_isMoveL) StartCoroutine("setBo_isMoveRFalse");
		}
		//if the button press, trigger actor's walk animation
		else
		{
			if(com_container.transform.position.x >= -4.3f)
			{
				com_animator.Play(str_Name4Action[1]);
				com_tweenRotation.enabled = true;
				
				StopCoroutine("setBo_isMoveLFalse");
				StopCoroutine("setBo_isMoveRFalse");
			}
		}
	}

	//after release hold arrow button event, play wait animation
	IEnumerator setBo_isMoveLFalse()
	{
		float timer = 0;
		// Waits 0.5 s of frame time before standing, so a quick re-press can cancel it.
		while(timer < 0.5f)
		{
			yield return 0;
			timer += Time.deltaTime;
		}
		com_animator.Play(str_Name4Action[0]);
		com_tweenRotation.enabled = false;
		StopCoroutine("setBo_isMoveLFalse");
	}
	IEnumerator setBo_isMoveRFalse()
	{
		float timer = 0;
		while(timer < 0.5f)
		{
			yield return 0;
			timer += Time.deltaTime;
		}
		com_animator.Play(str_Name4Action[0]);
		com_tweenRotation.enabled = false;
		StopCoroutine("setBo_isMoveRFalse");
	}

	//play sound and animation after correct item put in trolley
	public void rightItem()
	{
		com_animator.Play(str_Name4Action[3]);
		AudioMgr.Instance().Play(str_Name4Sound[1], AudioMgr.SOUND_TYPE.ManSound, false);
	}

	//play sound and animation after wrong item put in trolley
	public void wrongItem()
	{
		com_animator.Play(str_Name4Action[2]);
		AudioMgr.Instance().Play(str_Name4Sound[2], AudioMgr.SOUND_TYPE.ManSound, false);
	}

	//play sound and animation after game over trigger
	public void gameOver()
	{
		com_animator.Play(str_Name4Action[4]);
		AudioMgr.Instance().Play(str_Name4Sound[3], AudioMgr.SOUND_TYPE.ManSound, false);
		StartCoroutine("letTheActorGo");
	}


	public void PlaySoundByName(AudioSource audioSource, string clipName, bool isLoop)
	{
		// A clip missing from Resources leaves the source unchanged.
		AudioClip clip = Resources.Load(clipName) as AudioClip;
		if (clip == null)
		{			
			return;
		}
		audioSource.clip = clip;
		audioSource.Play ();
		audioSource.loop = isLoop;
	}

	//after game over, actor and trolley move to right horizontal direction
	IEnumerator letTheActorGo()
	{
		float timer = 0;
		// Gives the goodbye animation and line 3 s before walking off.
		while(timer < 3f)
		{
			yield return 0;
			timer += Time.deltaTime;
		}

		com_animator.Play(str_Name4Action[1]);
		gameObject.AddComponent<TweenPosition>();
		transform.GetComponent<TweenPosition>().duration = 2f;
		transform.GetComponent<TweenPosition>().from = transform.localPosition;
		// Moves 2500 local units right over 2 s. The trolley gets the same tween, so both leave
		// together.
		transform.GetComponent<TweenPosition>().to = new Vector3(transform.localPosition.x + 2500, transform.localPosition.y, transform.localPosition.z);
		com_tweenRotation.enabled = true;

		gobj_Trolley.AddComponent<TweenPosition>();
		gobj_Trolley.transform.GetComponent<TweenPosition>().duration = 2f;
		gobj_Trolley.transform.GetComponent<TweenPosition>().from = gobj_Trolley.transform.localPosition;
		gobj_Trolley.transform.GetComponent<TweenPosition>().to = new Vector3(gobj_Trolley.transform.localPosition.x + 2500, gobj_Trolley.transform.localPosition.y, gobj_Trolley.transform.localPosition.z);
	}
}
