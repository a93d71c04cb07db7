// Scene "game4": the juice bar. Juice with its colour, fruit, machine and straw panels; the dragged
// fruit, the drink and the hint hand are prefabs.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game4()
		{
			Rig();
			// The prefabs: a fruit is its own sprite; the drink a sprite with its hint clip; the hint hand.
			UISprite fruitSprite = Prefab<UISprite>("Prefabs/game4/dragFruit");
			DragFruit fruit = Prefab<DragFruit>("Prefabs/game4/dragFruit");
			if (fruit.icon != fruitSprite) { Object.DestroyImmediate(fruit.icon.gameObject); fruit.icon = fruitSprite; }
			Prefab<UISprite>("Prefabs/game4/drink");
			Animation drinkTip = Prefab<Animation>("Prefabs/game4/drink");
			if (drinkTip.clip == null) drinkTip.AddClip(Clip("drinkTip", 1f, false), "drinkTip");

			Juice juice = Script<Juice>();
			juice.handTip.res_Hand = Same(juice.handTip.res_Hand, Hand());
			EndPanel(juice.btnPanel);
			// Colours: clicks wait for the items to drop in; a done badge shows once its drink is made.
			Transform colours = juice.go_ChoosePanel.transform.FindChild("grid");
			for (int i = 0; i < 4; i++)
			{
				WaterItem item = SceneData.Add<WaterItem>(colours.FindChild("item" + i).gameObject);
				item.compeleteImage.gameObject.SetActive(false);
				SceneData.Add<BoxCollider>(item.gameObject).enabled = false;
			}
			// The fruit slots start empty (plain objects: an empty slot holds no sprite); Juice fills them from the prefab.
			Transform slots = juice.go_FruitPanel.transform.FindChild("fruitS");
			new GameObject("fruit0").transform.SetParent(slots, false);
			new GameObject("fruit1").transform.SetParent(slots, false);
			// The machine: its glass's water is what fills; the handle turns once enough fruit is in.
			Object.DestroyImmediate(juice.fruitWater.gameObject);
			juice.fruitWater = juice.go_MachinePanel.transform.FindChild("glass").FindChild("water").GetComponent<UISprite>();
			juice.fruitWater.type = UIBasicSprite.Type.Filled;
			juice.fruitWater.fillAmount = 0;
			juice.waterStream.gameObject.SetActive(false);
			SceneData.Add<BoxCollider>(juice.go_Handle).enabled = false;
			juice.go_Handle.transform.FindChild("handleDemo").gameObject.SetActive(false);
			// Straws 0-2 muddlers, 3-5 drinking straws: each drag takes a copy, so the panel lasts four rounds.
			Transform straws = juice.go_DrinkingStrawPanel.transform.FindChild("grid");
			for (int i = 0; i < 6; i++)
			{
				DragDrinkingStraw straw = SceneData.Add<DragDrinkingStraw>(straws.FindChild("item" + i).gameObject);
				straw.cloneOnDrag = true;
				Object.DestroyImmediate(straw.pfb_Drink);
				straw.pfb_Drink = (GameObject)Resources.Load("Prefabs/game4/drink");
			}
		}
	}
}
