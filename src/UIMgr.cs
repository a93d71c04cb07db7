/*
 * Shows or hides windows stored by key and maps game enums and numbers to sprite names and colors.
 * The window methods act only when the key has a stored object; otherwise OpenUI returns null and
 * CloseUI does nothing. The static lookups return an empty string, or white for colors, when a
 * value has no case.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMgr {

	private Dictionary<UI_WINDOW,GameObject> dict_Window = new Dictionary<UI_WINDOW,GameObject>() ;

	private static UIMgr m_Instance = null;
	public UIMgr Instance()
	{
		if(m_Instance == null)
		{
			m_Instance = new UIMgr();
		}
		return m_Instance;
	}

	public GameObject OpenUI(UI_WINDOW window)
	{
		GameObject go = null;
		dict_Window.TryGetValue(window,out go);
		if(go != null)
		{
			go.SetActive(true);
		}
		else
		{
		}
		return go;
	}

	public void CloseUI(UI_WINDOW window,bool needDestroy)
	{
		GameObject go = null;
		dict_Window.TryGetValue(window,out go);
		if(go != null)
		{
			if(needDestroy)
			{
				// The dictionary entry stays after DestroyImmediate. Unity's overloaded equality
				// makes the destroyed object compare equal to null, so later calls treat the
				// window as absent.
				Object.DestroyImmediate(go);
			}
			else
			{
				go.SetActive(false);
			}
		}
		else
		{

		}
	}

	public static string GetShopItemSpriteNameWithType(SHOP_ITEM_TYPE aType)
	{
		string sName = string.Empty;
		switch(aType)
		{
		case SHOP_ITEM_TYPE.BLACKTEA:
			sName = "h9_pingzhuanghongcha";
			break;
		case SHOP_ITEM_TYPE.MILK:
			sName = "h9_hezhuangniunai";
			break;
		case SHOP_ITEM_TYPE.GREENTEA:
			sName = "h9_pingzhuanglvcha";
			break;
		case SHOP_ITEM_TYPE.GOLA:
			sName = "h9_pingzhuangkele";
			break;
		case SHOP_ITEM_TYPE.COFFEE:
			sName = "h9_pingzhuangkafei";
			break;
		case SHOP_ITEM_TYPE.CHOCOLATE:
			sName = "h9_qiaokeli";
			break;
		case SHOP_ITEM_TYPE.GOLA2:
			sName = "h9_tingzhuangkele";
			break;
		case SHOP_ITEM_TYPE.SUGAR:
			sName = "h9_tang";
			break;
		case SHOP_ITEM_TYPE.KIWIFRUIT:
			sName = "h9_pingzhuangmihoutaozhi";
			break;
		case SHOP_ITEM_TYPE.WATER:
			sName = "h9_kuangquanshui";
			break;
		case SHOP_ITEM_TYPE.COOKIES:
			sName = "h9_binggan";
			break;
		case SHOP_ITEM_TYPE.ORANGE:
			sName = "h9_pingzhuangchengzhi";
			break;
		default:
			break;
		}
		return sName;
	}

	/// <summary>
	/// Money sprite numbers run opposite to the value: ONE uses suffix 3 and TEN uses suffix 1.
	/// </summary>
	public static string GetMoneyItemSpriteNameWithType(MONEY_ITEM_TYPE aType)
	{
		string sName = string.Empty;
		switch(aType)
		{
		case MONEY_ITEM_TYPE.ONE:
			sName = "h9_money3";
			break;
		case MONEY_ITEM_TYPE.FIVE:
			sName = "h9_money2";
			break;
		case MONEY_ITEM_TYPE.TEN:
			sName = "h9_money1";
			break;
		default:
			break;
		}
		return sName;

	}

	/// <summary>
	/// Only 1 to 12 are accepted, and the padding keeps four digits. For example, 7 gives the
	/// suffix 0007 and 12 gives 0012.
	/// </summary>
	public static string GetPriceSpriteNameWithValue(int aValue)
	{
		string sName = string.Empty;
		if(aValue<1 || aValue>12)
			return sName;

		if(aValue<10)
		{
			sName = "h9_jiaqian000"+aValue;
		}
		else
		{
			sName = "h9_jiaqian00"+aValue;
		}
		return sName;
	}



	public static Color32 GetWaterColorWithType(WATER_COLOR aType)
	{
		Color32 aColor = Color.white;
		switch(aType)
		{
		case WATER_COLOR.ORANGE:
			// Channels are bytes from 0 to 255, and alpha is fixed at 255, so every color is
			// opaque.
			aColor = new Color32(255,114,0,255);
			break;
		case WATER_COLOR.WHITE:
			aColor = Color.white;
			break;
		case WATER_COLOR.RED:
			aColor = new Color32(253,53,53,255);
			break;
		case WATER_COLOR.YELLOW:
			aColor = new Color32(255,234,51,255);
			break;
		case WATER_COLOR.PINK:
			aColor = new Color32(255,101,168,255);
			break;
		case WATER_COLOR.PURPLE:
			aColor = new Color32(152,27,237,255);
			break;
		}
		return aColor;
	}

	/// <summary>
	/// The suffix numbers are not contiguous; each fruit type has its own fixed sprite.
	/// </summary>
	public static string GetFruitSpriteNameWithType(FRUIT_TYPE aType)
	{
		string sName = string.Empty;
		switch(aType)
		{
		case FRUIT_TYPE.TOMATO:
			sName = "h36_Goods0001";
			break;
		case FRUIT_TYPE.MANGO:
			sName = "h36_Goods0002";
			break;
		case FRUIT_TYPE.BLUEBERRY:
			sName = "h36_Goods0005";
			break;
		case FRUIT_TYPE.GRAPE:
			sName = "h36_Goods0006";
			break;
		case FRUIT_TYPE.COCONUT:
			sName = "h36_Goods0008";
			break;
		case FRUIT_TYPE.WATERMELON:
			sName = "h36_Goods0009";
			break;
		case FRUIT_TYPE.PINEAPPLE:
			sName = "h36_Goods0010";
			break;
		case FRUIT_TYPE.TURNIP:
			sName = "h36_Goods0015";
			break;
		default:
			break;
		}
		return sName;
	}

	public static string GetDrinkingStrawSpriteNameWithInt(int aType)
	{
		// Out-of-range values reset to 0, and the suffix is one-based. So 0 to 5 give suffixes 1
		// to 6, and -3 gives 1.
		if(aType <0 || aType >5)
			aType = 0;

		return "h36_Stick_big"+(aType+1);
	}
}
