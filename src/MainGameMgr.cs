/*
 * Singleton holding the randomly drawn player character and a first-play flag. PlayOP reports
 * analytics only on its first call, then redraws playerType. GetGameOverPlayerResourecName appends
 * a per-character asset name to a base path.
 */
using UnityEngine;

public class MainGameMgr {
	private bool isFirstPlay = true;
    
	public bool gameLock = true;
	//random one
	public PlayerType playerType;

	private static MainGameMgr m_Instance = null;
	public static MainGameMgr Instance()
	{
		if(m_Instance == null)
		{
			m_Instance = new MainGameMgr();
            m_Instance.isFirstPlay = true;
		}
		return m_Instance;
	}

	//op
	public void PlayOP()
	{
		if(isFirstPlay)
		{
			Umeng.Analytics.PageBegin("loading");
			Umeng.GA.StartLevel("loading");
			isFirstPlay = false;
		}
		// The upper bound is exclusive, so the values 1 to 4 are cast, matching the four cases
		// used for resource names.
		playerType = (PlayerType) Random.Range(1,5);
	}

	public bool IsFirstPlay()
	{
		return isFirstPlay;
	}

	public void ShowPlayPanel()
	{
	}

	public string GetGameOverPlayerResourecName()
	{
		string strName = GameResourcePath.str_GameOverPlayerPath;
		switch(MainGameMgr.Instance().playerType)
		{
		case PlayerType.Donut:
			strName += "pub_fab_donut";
			break;
		case PlayerType.Cat:
			strName += "pub_fab_cat";
			break;
		case PlayerType.Mouse:
			strName += "pub_fab_mouse";
			break;
		case PlayerType.Rabbit:
			strName += "pub_fab_rabbit";
			break;
		}


		return strName;
	}

    [System.Runtime.InteropServices.DllImport("__Internal")] 

    public static extern void addMoviePlayer( string str1,  string str2,  bool isOp);
}
