/*
 * Singleton that tracks one vending purchase: the chosen item, its price, the money inserted and
 * how many purchases are done. InputMoney adds coins and sets noNeedMoney once the price is
 * reached. OutputMoney then raises either a change event or an item event and reopens coin input.
 * CompeleteOne counts the purchase, resets it and raises a completion event.
 */
using UnityEngine;

public class VendingMachineMgr {
	private const int maxCompelete = 3;
	public int currentCompelete = 0;
	
	public bool noNeedMoney = false;
	public bool continueMoneyIn = true;

	public SHOP_ITEM_TYPE chooseItem;
	public int itemMoney;
	private int moneyInMachine = 0;

	private static VendingMachineMgr m_Instance = null;
	public static VendingMachineMgr Instance()
	{
		if(m_Instance == null)
		{
			m_Instance = new VendingMachineMgr();
		}
		return m_Instance;
	}

	//input money
	public void InputMoney(int aValue)
	{
		// Money is ignored until an item is chosen; ResetDefault sets chooseItem back to NULL.
		if(chooseItem == SHOP_ITEM_TYPE.NULL )
			return;

		continueMoneyIn = false;

		moneyInMachine = moneyInMachine + aValue;

		int left = itemMoney - moneyInMachine;

		if(left > 0)
		{

		}
		else
		{
			//can output the  goods
			noNeedMoney = true;
		}
	}

	//output items
	public void OutputItem()
	{
		if(noNeedMoney)
		{
			// This event carries 0 rather than the chosen item.
			ItemOutput eve = ItemOutput.CreatNewObject(0); 
			EventMgr.Instance().Raise<ItemOutput>(eve);
		}
	}

	//output money
	public void OutputMoney()
	{
		int left = itemMoney - moneyInMachine;

		// With a price of 7 and 10 inserted, left is -3, so a MoneyOutput of 3 is raised. With
		// exactly 7 inserted, an ItemOutput carrying the item's enum value is raised instead. With
		// too little money, nothing is raised.
		if(left <= 0)
		{
			if(left != 0)
			{
				left = Mathf.Abs(left);
				MoneyOutput eve = MoneyOutput.CreatNewObject(left);
				EventMgr.Instance().Raise<MoneyOutput>(eve);
			}
			else
			{
				ItemOutput eve = ItemOutput.CreatNewObject((int)chooseItem); 
				EventMgr.Instance().Raise<ItemOutput>(eve);
			}
		}
		continueMoneyIn = true;
	}

	public void CompeleteOne()
	{
		currentCompelete++;
		ResetDefault();

		EventMgr.Instance().Raise(VendingCompeleteEvent.CreatNewObject());
	}

	public void ResetDefault()
	{
		continueMoneyIn = true;

		chooseItem = SHOP_ITEM_TYPE.NULL;
		itemMoney = 0;
		moneyInMachine = 0;
		noNeedMoney = false;
	}

    public string GetVendingPlayerResourecName()
    {
        string strName = GameResourcePath.str_VendingPlayerPath;
        switch (MainGameMgr.Instance().playerType)
        {
            case PlayerType.Donut:
                strName += "vendingDonut";
                break;
            case PlayerType.Cat:
                strName += "vendingCat";
                break;
            case PlayerType.Mouse:
                strName += "vendingMouse";
                break;
            case PlayerType.Rabbit:
                strName += "vendingRabbit";
                break;
        }
        return strName;
    }

    public string GetVendingPlayerHandResourecName()
    {
        // Unlike the body path, hand names have no base path prefix, and they stay empty for an
        // unmatched player type.
        string strName = string.Empty;
        switch (MainGameMgr.Instance().playerType)
        {
            case PlayerType.Donut:
                strName += "duona_shou";
                break;
            case PlayerType.Cat:
                strName += "hanbao_shou";
                break;
            case PlayerType.Mouse:
                strName += "shu_shou";
                break;
            case PlayerType.Rabbit:
                strName += "tu_shou";
                break;
        }
        return strName;
    }
}
