/*
 * Draggable price tag. Dropping it on a price slot adds a tag sprite showing moneyValue, stores
 * that value as the surface's Price and raises PutMoneyOver. Other drops return the tag to its
 * start.
 */
using UnityEngine;

public class DragMoney : UIDragDropItem 
{
	public GameObject prefab;
	public UISprite icon;
	public int moneyValue;
	
	/// <summary>
	/// The value also picks the icon sprite; the vending machine passes 1 to 12.
	/// </summary>
	public void Init(int aValue)
	{
		moneyValue = aValue;
		icon.spriteName = UIMgr.GetPriceSpriteNameWithValue(moneyValue);
	}
	protected override void OnDragDropStart()
	{
		AudioMgr.Instance().Play("h9_tuodongshiwu",AudioMgr.SOUND_TYPE.OtherSound,false);
		base.OnDragDropStart();
	}
	protected override void OnDragDropRelease (GameObject surface)
	{
		if(surface != null && surface.name.Equals("pricePos"))
		{
			GameObject go_Price = NGUITools.AddChild(surface,prefab);
			go_Price.GetComponent<UISprite>().depth = 10;
            
			MachineSurface ma = surface.transform.parent.GetComponent<MachineSurface>();
			ma.Price = moneyValue;
			go_Price.GetComponent<UISprite>().spriteName = UIMgr.GetPriceSpriteNameWithValue(moneyValue);
			ma.SetPriceItem(go_Price);
			// Cleared before the event is raised, because the listener finishes pricing only when
			// no in-stock slot still has an empty price tag.
			ma.EmptyPriceTag = false;
			EventMgr.Instance().Raise<PutMoneyOver>(PutMoneyOver.CreatNewObject());
            go_Price.transform.localScale = new Vector3(1,1,1);
            go_Price.transform.localPosition = new Vector3(0,0,0);
            ma.EmptyPriceTag = false;

			NGUITools.Destroy(gameObject);
        
		}
		else
		{
			base.OnDragDropRelease(surface);
			transform.localPosition = Vector3.zero;
		}
	}
	public void EnableCollider(bool isEnable)
	{
		GetComponent<Collider>().enabled = isEnable;
	}
}
