/*
 * Singleton that tracks juice making: the chosen water color, its fruits, how many fruits have
 * been added and how many juices are done. GetCurrentColorFruit must run before AddFruit, because
 * it sets isSingeColor, and that flag decides how many additions enable the juice. CompeleteOne
 * clears the per-juice counters and sets gameOver on the fourth completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class JuiceMgr {
	public int currentCompelete = 0;

	private const int maxCompelete = 4;
	/// <summary>
	/// Each of the four base colors maps to two fruit types. Orange and pink have no entry and are
	/// mixed from two base colors.
	/// </summary>
	private Dictionary<WATER_COLOR, List<FRUIT_TYPE>> dict_Fruit;


	public WATER_COLOR chooseColor = WATER_COLOR.WHITE;
	public bool isSingeColor = true;
	private int useNum = 0;
	public bool juiceEnable = false;
	
	public bool gameOver = false;

	private static JuiceMgr m_Instance = null;
	public static JuiceMgr Instance()
	{
		if(m_Instance == null)
		{
			m_Instance = new JuiceMgr();
			m_Instance.InitFruitData();
		}
		return m_Instance;
	}
	
	private void InitFruitData()
	{
		dict_Fruit = new Dictionary<WATER_COLOR, List<FRUIT_TYPE>>();
		dict_Fruit.Clear();
		
		List<FRUIT_TYPE> ls1 = new List<FRUIT_TYPE>();
		ls1.Add(FRUIT_TYPE.TOMATO);
		ls1.Add(FRUIT_TYPE.WATERMELON);
		dict_Fruit.Add(WATER_COLOR.RED,ls1);
		
		List<FRUIT_TYPE> ls2 = new List<FRUIT_TYPE>();
		ls2.Add(FRUIT_TYPE.MANGO);
		ls2.Add(FRUIT_TYPE.PINEAPPLE);
		dict_Fruit.Add(WATER_COLOR.YELLOW,ls2);

        List<FRUIT_TYPE> ls3 = new List<FRUIT_TYPE>();
		ls3.Add(FRUIT_TYPE.GRAPE);
		ls3.Add(FRUIT_TYPE.BLUEBERRY);
		dict_Fruit.Add( WATER_COLOR.PURPLE,ls3);

        List<FRUIT_TYPE> ls4 = new List<FRUIT_TYPE>();
		ls4.Add(FRUIT_TYPE.TURNIP);
		ls4.Add(FRUIT_TYPE.COCONUT);
		dict_Fruit.Add( WATER_COLOR.WHITE,ls4);
	}

	public List<FRUIT_TYPE> GetCurrentColorFruit()
	{
		List<FRUIT_TYPE> ls = null;

		// Orange combines one random red fruit with one random yellow fruit, so two additions are
		// needed.
		if(chooseColor == WATER_COLOR.ORANGE)
		{
			ls = new List<FRUIT_TYPE>();

			List<FRUIT_TYPE> l1;
			dict_Fruit.TryGetValue(WATER_COLOR.RED,out l1);
			int dx = Random.Range(0,l1.Count);
			ls.Add(l1[dx]);

			List<FRUIT_TYPE> l2;
			dict_Fruit.TryGetValue(WATER_COLOR.YELLOW,out l2);
			dx = Random.Range(0,l2.Count);
			ls.Add(l2[dx]);

			isSingeColor = false;
		}
		else if(chooseColor == WATER_COLOR.PINK)
		{
			ls = new List<FRUIT_TYPE>();

			List<FRUIT_TYPE> l1;
			dict_Fruit.TryGetValue(WATER_COLOR.RED,out l1);
			int dx = Random.Range(0,l1.Count);
			ls.Add(l1[dx]);

			List<FRUIT_TYPE> l2;
			dict_Fruit.TryGetValue(WATER_COLOR.WHITE,out l2);
			dx = Random.Range(0,l2.Count);
			ls.Add(l2[dx]);

			isSingeColor = false;
		}
		else
		{
			dict_Fruit.TryGetValue(chooseColor,out ls);
			isSingeColor = true;
		}

		return ls;
	}

	public void AddFruit()
	{
		if(juiceEnable == true)
		   return;

		useNum++;

		if(isSingeColor)
		{
			// Once juiceEnable is true, the early return above ignores further fruit until
			// CompeleteOne or ResetDefault clears it. The event is still raised on each counted
			// addition.
			juiceEnable = (useNum == 1);
		}
		else
		{
			juiceEnable = (useNum == 2);
		}
		EventMgr.Instance().Raise(StartJuice.CreatNewObject());
	}

	public void ResetDefault()
	{
		currentCompelete = 0;
		chooseColor = WATER_COLOR.NULL;
		isSingeColor = true;
		useNum = 0;
		juiceEnable = false;
		gameOver = false;
	}

	public void CompeleteOne()
	{
		currentCompelete++;
        isSingeColor = true;
        useNum = 0;
        juiceEnable = false;
        if (currentCompelete == maxCompelete)
        {
            gameOver = true;
        }
	}
}
