/*
 * A draggable fruit. Dropped on machineMask, it flies above the mask, falls in with a 60° tilt,
 * destroys itself and adds one fruit in JuiceMgr. Any other drop tweens it back to its slot
 * origin. The shared hand tip is stopped while dragging and restarted on release.
 */
using UnityEngine;

public class DragFruit : UIDragDropItem {

	public UISprite icon;
	private GameObject touchGO;

	private HandTips mTip;
	public void Init(HandTips aTip)
	{
		mTip = aTip;
	}
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		icon.depth = 10;
		mTip.StopTip();
	}

	protected override void OnDragDropRelease(GameObject surface)
	{		
		if(surface != null && surface.name.Equals("machineMask"))
		{
			touchGO = surface;
			PlayAni();
			mTip.StartTip();
			JuiceMgr.Instance().AddFruit();
		}
		else
		{
			mTip.StartTip();
			base.OnDragDropRelease(surface);
			TweenPosition.Begin(base.transform.gameObject, 0.5f, Vector3.zero);
		}
	}
	
	protected override void OnDragDropEnd()
	{
		
	}
	
	private void PlayAni()
	{
		if(touchGO == null)
		{
			return;
		}
		base.transform.parent = touchGO.transform;
		base.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
		Vector3 pos = touchGO.transform.position;
		pos.y += 0.3f;
		// The final true makes the target world space, so the mask's world position plus 0.3 is
		// used as is.
		TweenPosition tp = TweenPosition.Begin(base.gameObject, 0.5f, pos,true);
		tp.AddOnFinished(DropAni);
	}
	
	private void DropAni()
	{
		// Removing the first tween makes Begin set up a fresh one, and clearing onFinished keeps
		// DropAni from being called again.
		DestroyImmediate(GetComponent<TweenPosition>());
		AudioMgr.Instance().Play("s206_dropin", AudioMgr.SOUND_TYPE.OtherSound, false);
		icon.depth = 1;
		Vector3 pos = touchGO.transform.position;
		pos.y -= 0.2f;
		TweenPosition tp = TweenPosition.Begin(base.gameObject, 1, pos,true);
		tp.onFinished.Clear();
		
		Quaternion rotation = Quaternion.identity;
		rotation.eulerAngles = new Vector3(0,0,60);
		TweenRotation tr = TweenRotation.Begin(base.gameObject, 0.5f, rotation);
		tr.AddOnFinished(DestroyAll);
	}
	
	private void DestroyAll()
	{
		DestroyObject(base.gameObject);
	}
}
