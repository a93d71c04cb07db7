/*
 * Binds a close button and a submit button through NGUI click listeners. Submitting reads the text
 * of the scene object named Control-Input-Field and passes it to a static method on an Android
 * Java class. ShowUI and the close handler only switch the panel on or off.
 */
using UnityEngine;

public class AndroidDhController : MonoBehaviour {
	
	public GameObject _closeDhBtn;
	public GameObject _dhBtn;
	public GameObject _DhPanel;
	public GameObject _dhLabel;
	
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get(_dhBtn).onClick = DoDH;
		UIEventListener.Get(_closeDhBtn).onClick = DoCloseDhPanel;
	}
	
	
	void DoCloseDhPanel (GameObject go)
	{
		_DhPanel.SetActive(false);
	}
	
	
	void DoDH (GameObject go)
	{
		
		// The input field must exist under exactly this name when the button is clicked, because
		// it is looked up again on every click.
		GameObject objx = GameObject.Find ("Control-Input-Field");
		UIInput ipt = objx.GetComponent<UIInput>();
		
		
		Debug.Log ("current dum code is entered");
		Debug.Log ("buy all floor clicked.........." + go.name);
		AndroidJavaClass jc = new AndroidJavaClass("com.ixmero.shoppingmall.UnityPlayerNativeActivity");
		jc.CallStatic( "sendMSG_CDKey",ipt.value);
		
	}
	

	public void ShowUI(bool isShow){
		_DhPanel.SetActive( isShow );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
