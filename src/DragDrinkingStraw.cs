/*
 * A draggable straw or muddler. Dropped on an object named glass, it replaces any earlier item of
 * the same kind there, reparents itself into the glass as a tall sliced sprite and plays its
 * animation. A straw also spawns a hidden drink object and raises PutInDrinkingStraw with it, so
 * the scene controller can reveal it later. Any other drop falls back to the base drag behaviour.
 */
using UnityEngine;

public class DragDrinkingStraw : UIDragDropItem 
{
	public int type;
	public UISprite icon;
	public Animation ani;
	public GameObject pfb_Drink;
	public bool drinkingStraw = true;
	
	/// <summary>
	/// aTip is not stored. The type index picks the sprite and, for straws, the drink's offset.
	/// </summary>
	public void Init(HandTips aTip, int aType, bool isDrinkingStraw)
	{
		drinkingStraw = isDrinkingStraw;
		type = aType;
		icon.spriteName = UIMgr.GetDrinkingStrawSpriteNameWithInt(type);
		icon.MakePixelPerfect();
		icon.transform.localScale = new Vector3(0.4f, 0.4f, 1);
	}
	
	protected override void OnDragDropRelease(GameObject surface)
	{
		if(surface != null && surface.name.Equals("glass"))
		{
			string name = string.Empty;
			if(drinkingStraw == false)
			{
				name = "muddler";
				gameObject.name = "muddler";
			}
			else
			{
				name = "drinkingStraw";
				gameObject.name = "drinkingStraw";
			}
			// Renaming first means a later drop of the same kind finds and destroys this one, so
			// the glass keeps one straw and one muddler.
			Transform existing = surface.transform.FindChild(name);
			if(existing != null)
			{
				DestroyImmediate(existing.gameObject);
			}
			
			icon.enabled = false;
			base.gameObject.transform.parent = surface.transform;
			base.gameObject.transform.localScale = Vector3.one;
			base.transform.localRotation = Quaternion.identity;
			Vector3 newPos = Vector3.zero;
			newPos.y = 230;
			gameObject.transform.localPosition = newPos;
			icon.type = UIBasicSprite.Type.Sliced;
			icon.height = 1300;
			icon.enabled = true;
			if(drinkingStraw == false)
			{
				ani.Play("muddler");
				AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
				AudioMgr.Instance().Play("s206_mixbar", AudioMgr.SOUND_TYPE.OtherSound,false);
			}
			else
			{
				ani.Play("drinkingStraw");
				
				UISprite drink = NGUITools.AddChild(this.gameObject, pfb_Drink).GetComponent<UISprite>();
				drink.depth = 2;
				NGUITools.AddWidgetCollider(drink.gameObject);
				// Only types 3 to 5 get an offset; Juice initialises items 3 to 5 as straws.
				switch(type)
				{
				case 3:
					drink.transform.localPosition = new Vector3(465, 580, 0);
					break;
				case 4:
					drink.transform.localPosition = new Vector3(380, 610, 0);
					break;
				case 5:
					drink.transform.localPosition = new Vector3(350, 630, 0);
					break;
				}
				drink.gameObject.SetActive(false);
				EventMgr.Instance ().Raise<PutInDrinkingStraw>(PutInDrinkingStraw.CreatNewObject(drink.gameObject));
				AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
				AudioMgr.Instance().Play("s206_mixbar", AudioMgr.SOUND_TYPE.OtherSound, false);
			}
		}
		else
		{
			base.OnDragDropRelease(surface);
		}
	}
	
	private void PlayAni()
	{
		
	}
	
	private void DestroyAll()
	{
		DestroyObject(base.gameObject);
	}
}
