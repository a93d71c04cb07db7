/*
 * The goods shown on a shelf slot: every sprite in iconS shows the same item type, and one
 * animation is started or stopped on demand.
 */
using UnityEngine;

public class MultiItem : MonoBehaviour 
{
	public Animation ani;
	public UISprite[] iconS = new UISprite[3];
	public void SetItemType(SHOP_ITEM_TYPE aType)
	{
		foreach(UISprite sp in iconS)
		{
			sp.spriteName = UIMgr.GetShopItemSpriteNameWithType(aType);
		}
	}
	public void PlayAnimation(bool isPlay)
	{
		if(isPlay)
		{
			ani.Play();
		}
		else
		{
			ani.Stop();
		}
	}

}
