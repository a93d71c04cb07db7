/*
 * One shelf slot of the vending machine, holding an item, a price and a sold-out flag. Its Empty*
 * setters also switch the slot's colliders, so a slot accepts drops only while it is empty. The
 * drag scripts fill it, and the vending machine pulses it, enables it and handles taps on it.
 */
using UnityEngine;

public class MachineSurface : MonoBehaviour 
{
	//空.则缺货
	bool soldOut = false;
	//物品位置
	public GameObject itemPos;
	//价格位置
	public UISprite pricePos;
	//价格提示渐变
	public TweenScale pricePosTS;
	//缺货标识
	public GameObject soldOutIcon;
	//物品点击动画
	Animation priceAnimation; 
	//商品动画
	Animation itemAnimation;
	int price;
	public int Price
	{
		get
		{
			return price;
		}
		set
		{
			price = value;
		}
	}
	/// <summary>
	/// Turning the pulse off snaps the price slot back to unit scale, so it isn't left partway
	/// through the tween.
	/// </summary>
	public void PlayTweenScale(bool isPlay)
	{
		if(isPlay)
		{
			pricePosTS.enabled = true;
		}
		else
		{
			pricePosTS.enabled = false;
			pricePos.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// SetMultiItem and SetPriceItem must first have been given objects with an Animation, or these
	/// fields stay unset.
	/// </summary>
	public void PlayClickAnimation()
	{
		itemAnimation.Play();
		priceAnimation.Play();
	}

	public void SetPricePosState(bool isActive)
	{
		if(isActive)
		{
			pricePos.spriteName = "h9_0001";
		}
		else
		{
			pricePos.spriteName = "h9_0002";
		}
	}


	public void SetMultiItem(GameObject go_Item)
	{
		if(go_Item != null)
		{
			itemAnimation = go_Item.GetComponent<Animation>();
		}
	}
	public void SetPriceItem(GameObject go_Price)
	{
		if(go_Price != null)
		{
			priceAnimation = go_Price.GetComponent<Animation>();
		}
	}
	public bool SoldOut
	{
		get
		{
			return soldOut;
		}
		// Either way the price slot closes. An in-stock slot reopens its item slot for drops, and
		// a sold-out one shuts both.
		set
		{
			soldOut = value;
			soldOutIcon.SetActive(soldOut);
			if(!soldOut)
			{
				EmptyItem = true;
				EmptyPriceTag = false;
			}
			else
			{
				EmptyItem = false;	
				EmptyPriceTag = false;
			}
		}
	}
	//物品位置是否为空
	bool emptyItem = true;
	public bool EmptyItem
	{
		get
		{
			return emptyItem;
		}
		set
		{
			emptyItem = value;
			if(emptyItem)
			{
				itemPos.GetComponent<Collider>().enabled = true;
			}
			else
			{
				itemPos.GetComponent<Collider>().enabled = false;	
			}
		}
	}
	//价格位置是否为空
	bool emptyPriceTag = true;
	public bool EmptyPriceTag
	{
		get
		{
			return emptyPriceTag;
		}
		set
		{
			emptyPriceTag = value;
			if(emptyPriceTag)
			{
				pricePos.GetComponent<Collider>().enabled = true;

			}
			else
			{
				pricePos.GetComponent<Collider>().enabled = false;	
			}
		}
	}
	//物品里的物品类型
	SHOP_ITEM_TYPE itemType = SHOP_ITEM_TYPE.BLACKTEA;
	public SHOP_ITEM_TYPE ItemType
	{
		get
		{
			return itemType;
		}
		set
		{
			itemType = value;
		}
	}
	public void ActiveClickEvent(bool isActive)
	{
		GetComponent<Collider>().enabled = isActive;
	}
}
