/*
 * Lazily created singleton that holds the table of animal sprite names and the floor that is
 * currently open. OpenGameBox stores the floor and raises an event. The name queries read that
 * floor, so it must be set before GetCurrentAnimalNames or GetAnimalNamesWithFloor is called.
 * GameCompelete only raises a completion event.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameRoomMgr {
	public bool GamePause = false;


	/// <summary>
	/// Maps each of five animal types to names built from a prefix plus an index. For example, Bear
	/// gets suffixes 1 to 5 and Fox gets 1 to 8.
	/// </summary>
	private Dictionary<AnimalType, List<string>> dict_Animal;

	public GameRoomFloor curGameRoomFloor;

	private static GameRoomMgr m_Instance = null;
	public static GameRoomMgr Instance()
	{
		if(m_Instance == null)
		{
			m_Instance = new GameRoomMgr();
			m_Instance.InitAnimalData();
		}
		return m_Instance;
	}

	private void InitAnimalData()
	{
		dict_Animal = new Dictionary<AnimalType, List<string>>();
		dict_Animal.Clear();
	
		List<string> ls1 = new List<string>();
		for(int i = 1;i<6;i++)
		{
			ls1.Add("s207_bear_" + i);
		}
		dict_Animal.Add(AnimalType.Bear,ls1);
		
		List<string> ls2 = new List<string>();
		for(int i = 1;i<9;i++)
		{
			ls2.Add("s207_fox_" + i);
		}
		dict_Animal.Add(AnimalType.Fox,ls2);
		
		List<string> ls3 = new List<string>();
		for(int i = 1;i<7;i++)
		{
			ls3.Add("s207_frog_" + i);
		}
		dict_Animal.Add(AnimalType.Frog,ls3);
		
		List<string> ls4 = new List<string>();
		for(int i = 1;i<7;i++)
		{
			ls4.Add("s207_owl_" + i);
		}
		dict_Animal.Add(AnimalType.Owl,ls4);
		
		List<string> ls5 = new List<string>();
		for(int i = 1;i<9;i++)
		{
			ls5.Add("s207_zebra_" + i);
		}
		dict_Animal.Add(AnimalType.Zebra,ls5);
	}

	public List<string> GetAnimalNamesWithType(AnimalType aType)
	{
		List<string> ls = null;
		// A type with no entry yields null, because TryGetValue leaves the out value at its
		// default.
		dict_Animal.TryGetValue(aType,out ls);
		return ls;
	}

	public List<string> GetCurrentAnimalNames()
	{
		List<string> ls = null;
		dict_Animal.TryGetValue(curGameRoomFloor.GetAnimalType(),out ls);
		return ls;
	}

	/// <summary>
	/// Returns three candidate names that should include the current floor's animal name. Below
	/// floor 3 they come from three different animal types; floors 3 to 9 use three different names
	/// of the current type.
	/// </summary>
	public List<string> GetAnimalNamesWithFloor(int aFloor)
	{
		List<string> ls = new List<string>();
		List<int> tempID = new List<int>();
		for(int i = 0;i<3;i++)
		{
			tempID.Add(i);
		}

		if(aFloor<3)
		{
			List<AnimalType> randAnimalType = new List<AnimalType>();
			for(int i = 1;i<=5;i++)
			{
				randAnimalType.Add(((AnimalType)i));
			}

			for(int i = 0;i<3;i++)
			{
				int randType = UnityEngine.Random.Range(0,randAnimalType.Count);
				AnimalType aType = randAnimalType[randType];
				// Removing each drawn entry guarantees that the three picks are different animal
				// types.
				randAnimalType.RemoveAt(randType);
				List<string> animalNames = GetAnimalNamesWithType(aType);
				// When the drawn type is the floor's own type, the floor's exact name is used
				// instead of a random name of that type.
				if(aType == curGameRoomFloor.GetAnimalType())
				{
					ls.Add(curGameRoomFloor.GetAnimalName());
				}
				else
				{
					int randIndex = Random.Range(0,animalNames.Count);
					ls.Add(animalNames[randIndex]);
				}
			}
		}
		else if(aFloor<=9)
		{
			// tempID holds 0, 1 and 2, so only the first three names of the current type can be
			// picked. Each is picked at most once, in random order.
			List<string> ls1 = GetCurrentAnimalNames();
			for(int i = 0;i<3;i++)
			{
				int dx = UnityEngine.Random.Range(0,tempID.Count);
				ls.Add(ls1[tempID[dx]]);
				tempID.RemoveAt(dx);
			}
		}

		bool isC = false;
		if(ls.Contains(curGameRoomFloor.GetAnimalName()))
		{
			isC = true;
		}
		
		// If the floor's name was not drawn, it is inserted at a random position and the last
		// entry is dropped, so the count stays at three. For example, [a,b,c] with index 1 becomes
		// [a,x,b].
		if(!isC)
		{
			int randIndex = Random.Range(0,ls.Count);
			ls.Insert(randIndex,curGameRoomFloor.GetAnimalName());
			ls.RemoveAt(ls.Count -1);
		}
		return ls;
	}



	//open
	public void OpenGameBox(GameRoomFloor afloor)
	{
		curGameRoomFloor = afloor;
		EventMgr.Instance().Raise(ActiveGameBoxEvent.CreatNewObject());
	}

	//compelete
	public void GameCompelete()
	{
		EventMgr.Instance().Raise(GameRoomCompeleteEvent.CreatNewObject());
	}

}
