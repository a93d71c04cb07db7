/*
 * Drives a pay panel. Start binds four single-item buttons to one shared handler, and also binds a
 * buy-all button, a back button and a button that opens _DuihuanPanel. A single-item click reads
 * the button's tag as an integer, calls a static Java method with a code string chosen for that
 * tag, and stores all_flag in PlayerPrefs. Buy-all calls a different static Java method, and the
 * remaining handlers only toggle panel visibility.
 */
using UnityEngine;

public class AndroidPayController : MonoBehaviour {

	public GameObject _PayPanel;
	public GameObject _SingleBtn1;
	public GameObject _SingleBtn2;
	public GameObject _SingleBtn3;
	public GameObject _SingleBtn4;
	public GameObject _BuyAllBtn;
	public GameObject _GobackBtn;
	public GameObject _GoDuihuanBtn;
	public GameObject _DuihuanPanel;
	
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get(_SingleBtn1).onClick = _SigleBtnListener;
		UIEventListener.Get(_SingleBtn2).onClick = _SigleBtnListener;
		UIEventListener.Get(_SingleBtn3).onClick = _SigleBtnListener;
		UIEventListener.Get(_SingleBtn4).onClick = _SigleBtnListener;
		UIEventListener.Get(_BuyAllBtn).onClick = _BuyAllListener;
		UIEventListener.Get(_GobackBtn).onClick = HiddenUI;
		UIEventListener.Get(_GoDuihuanBtn).onClick = ShowDhUI;
		
	}
	

	/// <summary>
	/// The button's tag must be an integer string, or int.Parse throws. Tags 1 to 4 each send a
	/// different fixed code and set all_flag to 2, and any other number only creates the Java
	/// class.
	/// </summary>
	void _SigleBtnListener( GameObject go  )
	{
		Debug.Log ("btn clicked.........." + go.tag);
		AndroidJavaClass jc = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
		
		int tagx = int.Parse( go.tag );
		
		if ( tagx == 1 ) 
		{
			jc.CallStatic( "do360SinglePay","2" );
			PlayerPrefs.SetInt("all_flag", 2);
		}
		if ( tagx == 2 ) 
		{
			jc.CallStatic( "do360SinglePay","6" );
			PlayerPrefs.SetInt("all_flag", 2);
		}
		if ( tagx == 3 ) 
		{
			jc.CallStatic( "do360SinglePay","4" );
			PlayerPrefs.SetInt("all_flag", 2);
		}
		if ( tagx == 4) 
		{
			jc.CallStatic( "do360SinglePay","3" );
			PlayerPrefs.SetInt("all_flag", 2);
		}
		
		
	}
	
	
	
	
	void _BuyAllListener (GameObject go)
	{
		Debug.Log ("buy all floor clicked.........." + go.name);
		AndroidJavaClass jc = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
		jc.CallStatic( "do360AllPay","7" );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	public void ShowUI(bool isShow){
		_PayPanel.SetActive( isShow );
	}
	
	
	void HiddenUI (GameObject go)
	{
		_PayPanel.SetActive(false);
	}
	
	/// <summary>
	/// Activates _DuihuanPanel before hiding this panel, so one click swaps them.
	/// </summary>
	void ShowDhUI (GameObject go)
	{
		_DuihuanPanel.SetActive(true);
		_PayPanel.SetActive(false);
	}
}
