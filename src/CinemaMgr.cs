/*
 * Holds a shared array of six flags, two of which are read from PlayerPrefs when the instance is
 * first created.
 */
using UnityEngine;

public class CinemaMgr{

	private static CinemaMgr m_Instance = null;
	public static CinemaMgr Instance(){
		if(m_Instance == null){
			m_Instance = new CinemaMgr();
			m_Instance.InitCniemaNewS();
		}
		return m_Instance;
	}	

	public bool[] cniemaNewS =new bool[6]{false,true,true,false,false,false};

	private void InitCniemaNewS(){
		// A stored 0 or a missing key gives true; any other stored int gives false. For example, a
		// stored 1 makes the flag false.
		cniemaNewS[1] = PlayerPrefs.GetInt("cniemaNew1",0)==0?true:false;
		cniemaNewS[2] = PlayerPrefs.GetInt("cniemaNew2",0)==0?true:false;
		Debug.Log( cniemaNewS[1]+" "+ cniemaNewS[2]);
	}


}
