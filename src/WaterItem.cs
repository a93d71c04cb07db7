/*
 * A colour button. Setting ColorType also tints its water sprite, and Compelete records whether
 * that colour was made. PlayCompeleteAni pops the tick image from zero to 0.7 scale, only for
 * completed items.
 */
using UnityEngine;

public class WaterItem : MonoBehaviour
{
	private WATER_COLOR colorType;
	
	public WATER_COLOR ColorType
	{
		get
		{
			return colorType;
		}
		set
		{
			colorType = value;
			water.color = UIMgr.GetWaterColorWithType(colorType);
		}
	}
	public UISprite water;
	public UISprite compeleteImage;
	public TweenScale ani;
	private bool isCompelete;
	public bool isPlayCompeleteAniOk = false;

	public void PlayAni()
	{
		ani.ResetToBeginning();
		ani.Play();
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void EnableClick(bool isEnable)
	{
		// Needs a Collider on the same object. Disabling it stops clicks on the button.
		gameObject.GetComponent<Collider>().enabled = isEnable;
	}

	public bool Compelete
	{
		get
		{
			return isCompelete;
		}
		set
		{
			isCompelete = value;
		}
	}

	public void PlayCompeleteAni()
	{
		if(isCompelete)
		{
			isPlayCompeleteAniOk = true;
			compeleteImage.transform.localScale = Vector3.zero;
			compeleteImage.gameObject.SetActive(isCompelete);
			TweenScale.Begin(compeleteImage.gameObject , 0.3f, new Vector3(0.7f,0.7f,1));
		}
	}
}
