/*
 * Lazily created singleton that sends scene changes through the "loading" scene. PlayLoading
 * records the target level and orientation, then opens that scene. LoadingOver later loads the
 * recorded level asynchronously, and ReplayGame reloads it directly.
 */
using UnityEngine;

public class LoadingMgr
{
	public bool landScape;
	public bool oldlandSpace;
	private static LoadingMgr m_Instance = null;
	
	public static LoadingMgr Instance()
	{
		if (m_Instance == null)
		{
			m_Instance = new LoadingMgr();
		}
		return m_Instance;
	}
	
	string nextLevelName = string.Empty;
	public void PlayLoading(bool isLandScape, string levelName)
	{
		oldlandSpace = landScape;
		landScape = isLandScape;
		AudioMgr.Instance().DestroyAll();
		nextLevelName = levelName;
		Application.LoadLevel("loading");
	}
	
	public void LoadingOver()
	{
		AudioMgr.Instance().DestroyAll();
		
		// Stays empty until PlayLoading runs, so nothing loads before then.
		if (!string.IsNullOrEmpty(nextLevelName))
		{
			Application.LoadLevelAsync(nextLevelName);
		}
	}
	
	public void ReplayGame()
	{
		if (!string.IsNullOrEmpty(nextLevelName))
		{
			AudioMgr.Instance().DestroyAll();
			
			// Replay keeps the current orientation, so both flags end up equal.
			oldlandSpace = landScape;
			Application.LoadLevel(nextLevelName);
		}        
	}
	
	public void PlayReturnFloor()
	{
		PlayLoading(false, "floorChoose");
	}
}
