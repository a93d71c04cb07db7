/*
 * A draggable stick that counts as picked once it is dragged low enough. Starting a drag turns off
 * gravity and slackens the spring joint, and releasing it restores them. Each frame, Update checks
 * whether a drag has reached y -1100 or below. If so, it calls Chosen, which plays a sound, pins
 * the stick, disables its collider and reports its colour to FairyFlossMgr.
 */
using UnityEngine;

public class StickItem : UIDragObject
{
	public StickColor type;
	public UISprite icon;
	public SpringJoint2D springJoint2d;
	public GameObject stick;
	
	private bool isDrag;
	private bool isChosen;
	
	private float chosenPosY = -1100f;
	
	public void Init(StickColor aType)
	{
		type = aType;
		icon.spriteName = "s204_bang_"+(int)type;
		icon.MakePixelPerfect();
		isChosen = false;
		isDrag = false;
	}
	
	void OnDragStart()
	{
		isDrag = true;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		springJoint2d.frequency = 0.01f;
	}
	
	void OnDragEnd()
	{
		// Skips an end event with no drag in progress, including one after Chosen has already
		// cleared isDrag. This keeps a picked stick from getting gravity and spring settings back.
		if(!isDrag)
		{
			return;
		}
		isDrag = false;
		GetComponent<Rigidbody2D>().gravityScale = 0.5f;
		springJoint2d.frequency = 0.6f;
	}
	
	void Update()
	{
		if(isDrag)
		{
			if(transform.localPosition.y<=chosenPosY)
			{
				isDrag = false;
				Chosen();
			}
		}
	}
	
	public void GoBack()
	{
		isDrag = false;
		springJoint2d.frequency = 1f;
		springJoint2d.distance = 0f;
		GetComponent<Rigidbody2D>().drag = 10f;
		this.GetComponent<Collider2D>().enabled = false;
	}
	
	private void Chosen()
	{
		AudioMgr.Instance().Play("s204_shengzi",AudioMgr.SOUND_TYPE.OtherSound,false);
		isChosen = true;
		isDrag = false;
		this.GetComponent<Collider2D>().enabled = false;
		springJoint2d.frequency = 1f;
		springJoint2d.distance = 0f;
		stick.SetActive(false);
		FairyFlossMgr.Instance().ChooseStickColor(type);
	}
	
	/// <summary>
	/// A click gives a sideways push of random strength between -30 and 30 with no vertical part.
	/// </summary>
	void OnClick()
	{
		this.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-30, 30), 0f));
	}
	
	public bool IsChosen()
	{
		return isChosen;
	}
	
	public void DisableCollider()
	{
		this.GetComponent<Collider2D>().enabled = false;
	}
}
