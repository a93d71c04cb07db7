/*
 * Draggable goods icon. Dropping it on an item slot builds a MultiItem under that slot, marks the
 * slot's MachineSurface as filled and raises PutItemOver. Any other drop sends the icon back to
 * its start.
 */
using UnityEngine;

public class DragItem : UIDragDropItem 
{
	public GameObject prefab;
	private SHOP_ITEM_TYPE type = SHOP_ITEM_TYPE.MILK;
	public UISprite icon;
	public void SetItemType(SHOP_ITEM_TYPE aTypa)
	{
		type = aTypa;
		icon.spriteName = UIMgr.GetShopItemSpriteNameWithType(type);
		icon.MakePixelPerfect();
	}
	protected override void OnDragDropStart()
	{
		AudioMgr.Instance().Play("h9_tuodongshiwu",AudioMgr.SOUND_TYPE.OtherSound,false);
		base.OnDragDropStart();
	}
	protected override void OnDragDropRelease (GameObject surface)
	{
		// The drop target is recognised by its GameObject name, and that object's parent must
		// carry a MachineSurface.
		if(surface != null && surface.name.Equals("ItemPos"))
		{
			GameObject go_Item = NGUITools.AddChild(surface,prefab);
			MultiItem mult = go_Item.GetComponent<MultiItem>();
			mult.SetItemType(type);
			MachineSurface ma = surface.transform.parent.GetComponent<MachineSurface>();
			ma.SetMultiItem(go_Item);
			ma.ItemType = type;
			// This must be false before the event is raised, because the listener checks every
			// slot's EmptyItem to decide whether stocking is done; the setter also disables the
			// slot collider so a second item can't land there.
			ma.EmptyItem = false;
            EventMgr.Instance().Raise<PutItemOver>(PutItemOver.CreatNewObject());
            go_Item.transform.localScale = surface.transform.localScale;
            go_Item.transform.localPosition = new Vector3(0,20,0);
			NGUITools.Destroy(gameObject);
		}
		else
		{
			base.OnDragDropRelease(surface);
			transform.localPosition = Vector3.zero;
		}
		
		
		
	}
    protected override void OnDragDropEnd()
    {
    }
    public void EnableCollider(bool isEnable)
    {
        GetComponent<Collider>().enabled = isEnable;
    } 
}
