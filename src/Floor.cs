/*
 * One selectable floor. Init stores its number and switches it off. EnableLight swaps sprite names
 * and toggles the mask, the collider and a scale tween. The Lock setter shows or hides a lock
 * icon.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
	private int floorNumber;
	public GameObject mask;
	public UITexture image;
	public TweenScale ani;
	
	public UISprite lightImage;
	public UISprite numberImage;
	public UITexture bak;
	
	public UISprite lockImage;
	
	private bool isLock;
	
	private int floorHeight = 720;
	
	void Start ()
	{
	}
	
	public void Init(int aFloor)
	{
		floorNumber = aFloor;
		EnableLight(false);
	}
	
	public bool Lock
	{
		get
		{
			return isLock;
		}
		set
		{
			isLock = value;
			lockImage.gameObject.SetActive(isLock);
		}
	}
	
	public void EnableLight(bool isEnable)
	{
		// When locked, the sprites and mask keep their state, but the collider and tween still
		// follow isEnable. For floor 3, enabling sets the number sprite to s202_number_3_0.
		if(!isLock)
		{
			mask.SetActive(!isEnable);
			lightImage.spriteName = isEnable?"s202_button_0":"s202_button_1";
			numberImage.spriteName = isEnable?"s202_number_"+floorNumber+"_0":"s202_number_"+floorNumber+"_1";
		}
		this.GetComponent<Collider>().enabled = isEnable;
		PlayAni(isEnable);
	}
	
	public int GetFloorHeight()
	{
		return floorHeight;
	}
	
	private void PlayAni(bool isPlay)
	{
		if(isPlay)
		{
			ani.Play();
		}
		else
		{
			ani.PlayReverse();
		}
	}
	
}
