/*
 * A pressable button that shows one animal sprite on top. Init blanks it and turns its collider
 * off. SetAnimal turns the collider on and pops in the named sprite by tweening its scale from
 * zero to 0.7 over 0.3 seconds. The OnPress message swaps to the pressed sprite and drops the
 * animal 35 units while held, and GetAnimalName returns the last name passed to SetAnimal.
 */
using UnityEngine;

public class GameAnimalBtn : MonoBehaviour
{
	public UISprite btnImage;
	public UISprite animal;

	private string animalName = string.Empty;

	private Vector3 animalClickPos = new Vector3(0f, -35f, 0f);
	private Vector3 animalScale = new Vector3(.7f, .7f, 1f);

	public void Init()
	{
		btnImage.spriteName = "s207_button";
		animal.gameObject.SetActive(false);
		
		DisableClick(true);
	}

	/// <summary>
	/// 设置按钮上的动物
	/// </summary>
	/// <param name="aAnimalName"></param>
	public void SetAnimal(string aAnimalName)
	{
		GetComponent<Collider>().enabled = true;

		animalName = aAnimalName;
		// An empty name is logged but still applied.
		if (string.IsNullOrEmpty(animalName))
		{
			Debug.LogError("error");
		}
		animal.spriteName = animalName;
		
		animal.MakePixelPerfect();
		
		animal.transform.localScale = Vector3.zero;
		animal.transform.localPosition = Vector3.zero;
		TweenScale.Begin(animal.gameObject, 0.3f, animalScale);
		

		btnImage.spriteName = "s207_button";
		
		animal.gameObject.SetActive(true);
	}

	/// <summary>
	/// 按下时动物跟随btn向下移动
	/// </summary>
	/// <param name="isPressed"></param>
	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			btnImage.spriteName = "s207_button_1";
			animal.transform.localPosition = animalClickPos;
		}
		else
		{
			animal.transform.localPosition = Vector3.zero;
			btnImage.spriteName = "s207_button";
		}
	}

	/// <summary>
	/// 是否禁用点击
	/// </summary>
	/// <param name="isDis"></param>
	public void DisableClick(bool isDis)
	{
		GetComponent<Collider>().enabled = !isDis;
	}

	public string GetAnimalName()
	{
		return animalName;
	}
}
