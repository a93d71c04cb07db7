/*
 * Makes a draggable item for the trolley game. Init textures it through the parent Container and
 * records its start position and depth. Drags move it only after setDragObjectEnable(true). On
 * release the item snaps back and, if it was dropped on a trolleyBox, is checked against the
 * Container's six request slots.
 */
using UnityEngine;

public class items : UIDragDropItem 
{
	public int in_type;

	bool bo_dragEnable;

	int in_DragTimes;
	int in_ItemIndex;
	int in_tempDepth;

	UISprite UISp_temp;
	Vector3 pos;

	public void Init(int in_tempItemIndex)
	{		
		bo_dragEnable = false;

		in_DragTimes = 0;
		in_ItemIndex = in_tempItemIndex;

		UISp_temp = transform.GetComponent<UISprite>();
		in_tempDepth = UISp_temp.depth;

		transform.parent.GetComponent<Container>().setItemTexture(gameObject, in_ItemIndex);

		pos = transform.localPosition;

		UISp_temp.MakePixelPerfect();
	}

	public void setDragObjectEnable(bool bo_Temp)
	{
		bo_dragEnable = bo_Temp;
	}

	//method on Item pickup
	protected override void OnDragDropMove (Vector2 delta)
	{
		if(bo_dragEnable)
		{
			//the first drag trigger sound
			if(in_DragTimes == 0) AudioMgr.Instance().Play("s203_pubpick", AudioMgr.SOUND_TYPE.OtherSound, false);
			// The count only gates the pickup sound and is reset on release, so each new drag
			// plays it once.
			in_DragTimes ++;

			mTrans.localPosition += (Vector3)delta;

			// Depth 5 lifts the sprite while it is dragged; the depth saved in Init is restored on
			// release.
			UISp_temp.depth = 5;
		}
	}

	//item release
	protected override void OnDragDropRelease (GameObject surface)
	{
		if(bo_dragEnable)
		{
			// The item snaps back before the checks, so deletItem gets the Init position, not the
			// drop point.
			transform.localPosition = pos;

			Container com_container = transform.parent.GetComponent<Container>();

			if (surface != null) 
			{
				trolleyBox com_ItemContainer = surface.GetComponent<trolleyBox>();
				
				if(com_ItemContainer != null)
				{
					// A slot value of -1 marks a filled request. The first slot whose requested
					// item has the same in_type is cleared. Error feedback comes only at i = 5
					// with no earlier match, through either branch.
					for(int i = 0; i < 6; i ++)
					{
						if(com_container.inAr_requests[i] != -1)
						{
							//if correct item, put object in trolley
							if(com_container.list_Items[com_container.inAr_requests[i]].in_type == in_type)
							{
								com_container.inAr_requests[i] = -1;
								com_container.deletItem(gameObject, in_ItemIndex, i, transform.localPosition);
								break;
							}
							//if no request matches, show error ani on Donut
							else if(i == 5)
							{
								AudioMgr.Instance().Play("s203_wrong", AudioMgr.SOUND_TYPE.OtherSound, false);
								Container anotherCom_container = transform.parent.GetComponent<Container>();
								anotherCom_container.com_donut.wrongItem();
								anotherCom_container.ShowErrorAni();
								break;
							}
						}
						else if(i == 5)
						{
							AudioMgr.Instance().Play("s203_wrong", AudioMgr.SOUND_TYPE.OtherSound, false);
							Container anotherCom_container = transform.parent.GetComponent<Container>();
							anotherCom_container.com_donut.wrongItem();
							anotherCom_container.ShowErrorAni();
							break;
						}
					}					
				}
			}
			UISp_temp.depth = in_tempDepth;

			in_DragTimes = 0;
		}
		base.OnDragDropRelease(surface);
	}
}
