/*
 * A tappable cash note whose value is its enum type's number; the vending machine reads moneyValue
 * and toggles its collider and scale tween.
 */
using UnityEngine;
public class CashItem : MonoBehaviour 
{
	public UISprite Icon;
	public int moneyValue;
	public TweenScale ts;

	public void Init(MONEY_ITEM_TYPE aType)
	{
		Icon.spriteName = UIMgr.GetMoneyItemSpriteNameWithType(aType);
		moneyValue = (int)aType;
	}
	public void ActiveClickEvent(bool isActive)
	{
		GetComponent<Collider>().enabled = isActive;
	}
	public void Play(bool isPlay)
	{
		if(isPlay)
		{
			ts.Play();
		}
		else
		{
			ts.enabled = false;
		}
	}
}
