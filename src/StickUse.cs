/*
 * A stick whose candy grows while it is dragged inside the trigger named up. Entering that trigger
 * sets isWorking and starts a looping sound. OnDrag then adds 0.005 to the candy scale per drag
 * event until the scale reaches 1.5, after which it enlarges the collider, stops dragging and
 * tells FairyFlossMgr the candy is made. After that, touching the trigger named hand ends the
 * game. Init must run first, because it sets selfTrans, the starting scale and the drag flag.
 */
using UnityEngine;

public class StickUse : UIDragObject
{
	public StickColor type;
	public UISprite icon;
	public UISprite candy;
	public UISprite candyMask;
	public TweenRotation tr;
	public TweenScale ts;
	
	private bool isWorking;
	
	private float candyScale;
	
	private Transform selfTrans;
	public Candy candyScript;
	
	private Vector3 tmpPos = Vector3.zero;
	
	private bool drag = false;
	
	private AudioSource sound;

	public void Init(StickColor aType,float aScale,FairyFloss manager,int shape)
	{
		selfTrans = transform;
		candyScript.Init(manager);
		type = aType;
		candyScale = aScale;
		icon.spriteName = "s204_bang_"+(int)aType;
		icon.MakePixelPerfect();
		
		// With a single bottle colour, a shape sprite is tinted and the mask is shown. The
		// multi-colour case uses a white per-shape sprite with no mask.
		if(FairyFlossMgr.Instance().currentColor!=BottleColor.Mutli)
		{
			candy.spriteName = "s204_manhuatang" + shape + "_1";
			candy.color = FairyFlossMgr.Instance().GetBottleColorValue(FairyFlossMgr.Instance().currentColor);
			candyMask.gameObject.SetActive(true);
		}
		else
		{
			candy.spriteName = "s204_manhuatang4_" + shape;
			candy.color = Color.white;
			candyMask.gameObject.SetActive(false);
		}
		candy.MakePixelPerfect();
		candy.transform.localScale = new Vector3(candyScale,candyScale,1f);
		drag = true;
	}
	
	/// <summary>
	/// Clamps x to -1024..1024 and y to -768..568, so (1200, 600) becomes (1024, 568). Returns
	/// early until Init has set selfTrans.
	/// </summary>
	private void CheckPosition()
	{
		if(selfTrans==null)
		{
			return;
		}
		tmpPos = transform.localPosition;
		if(selfTrans.localPosition.x<-1024f)
		{
			tmpPos.x = -1024f;
		}
		if(selfTrans.localPosition.y<-768f)
		{
			tmpPos.y = -768f;
		}
		if(selfTrans.localPosition.x>1024f)
		{
			tmpPos.x = 1024f;
		}
		if(selfTrans.localPosition.y>568f)
		{
			tmpPos.y = 568f;
		}
		selfTrans.localPosition = tmpPos;
	}
	
	public void PlayTsAni()
	{
		ts.Play();
	}
	
	void OnTriggerEnter2D(Collider2D go)
	{
		if(!drag)
		{
			return;
		}
		if(go.name.Equals("up"))
		{
			isWorking = true;
			if(sound==null)
			{
				sound = AudioMgr.Instance().Play("s204_zhendong1",AudioMgr.SOUND_TYPE.OtherSound,true);
			}
			else
			{
				sound.Play();
			}
		}
		// Until the candy is made, only the up trigger is acted on and hand is ignored.
		if(!FairyFlossMgr.Instance().makeOk)
		{
			return;
		}
		if(go.name.Equals("hand"))
		{
			FairyFlossMgr.Instance().FairFlossGameOVer();
			drag = false;
		}
	}
	
	void OnTriggerExit2D(Collider2D go)
	{
		if(go.name.Equals("up"))
		{
			isWorking = false;
		}
		// Leaving any trigger, not only up, stops the sound.
		if(sound!=null)
		{
			sound.Stop();
		}
	}
	
	void OnDrag(Vector2 v2)
	{
		if(!drag)
		{
			return;
		}
		if(isWorking && !FairyFlossMgr.Instance().makeOk)
		{
			// Growth is counted per drag event, not per second, so from a scale of 1.0 it takes
			// 100 events to reach 1.5.
			if(candyScale < 1.5f)
			{
				candyScale += 0.005f;
				candy.transform.localScale = new Vector3(candyScale,candyScale,1f);
			}
			else
			{
				if(sound!=null)
				{
					sound.Stop();
				}
				isWorking = false;
				if(FairyFlossMgr.Instance().currentColor!=BottleColor.Mutli)
				{
					candyMask.depth = 2;
				}
				BoxCollider2D collider = GetComponent<BoxCollider2D>();
				Vector2 size = collider.size;
				// A 20 by 40 collider becomes 100 by 120.
				size.x *= 5;
				size.y *= 3;
				collider.size = size;
				ActiveDrag(false);
				FairyFlossMgr.Instance().MakeFairFlossOK();
			}
		}
		CheckPosition();
		
		base.OnDrag(v2);
	}
	
	public string GetStickSpriteName(){
		return icon.spriteName;
	}
	
	public string GetCandySpriteName(){
		return candy.spriteName;
	}
	
	public int GetSnowCount(){
		return candyScript.GetCandSnowCount();
	}
	
	public void ActiveDrag(bool isActive){
		drag = isActive;
	}
	
	public void EnableCandyCollider(bool isEnable)
	{
		candyScript.EnableCollider(isEnable);
	}
}
