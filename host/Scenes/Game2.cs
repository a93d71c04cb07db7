// Scene "game2": candy floss. FairyFloss with its racks of bottles and sticks (each item hanging below
// its anchor, the rope's top above the screen), the machine with its top "up", the five stars, the Next
// button and the end panel; the prefabs it makes: the bottle on the machine, the three stick shapes, a
// sprinkle; and the hint hand.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game2()
		{
			Rig();
			Game2Prefabs();
			FairyFloss ff = Script<FairyFloss>();
			for (int i = 0; i < 5; i++)
			{
				Game2Hang<BottleItem>(ff.go_BottleS, "newBottleItem" + i, "bottleItem", i, 560, -200);
				Game2Hang<StickItem>(ff.go_StickS, "newStickItem" + i, "stickItem", i, 800, -450);
				// The stars wait with their colliders off until the candy is made.
				LightItem star = SceneData.Add<LightItem>(SceneData.NewObject("lightItem" + i, ff.go_LightS.transform));
				star.transform.localPosition = new Vector3(-400 + 200 * i, -300, 0);
				SceneData.Add<BoxCollider2D>(star.gameObject).enabled = false;
			}
			// The racks drop in, the tilt tip and the Next button show, when the game says so.
			ff.go_BottleS.SetActive(false);
			ff.go_StickS.SetActive(false);
			ff.go_NextBtn.SetActive(false);
			ff.tipS[0].SetActive(false);
			// The machine's top is its trigger "up", which the stick is held in.
			ff.machineTop = Same(ff.machineTop, ff.go_Machine.transform.FindChild("up").gameObject);
			SceneData.Add<BoxCollider2D>(ff.machineTop).isTrigger = true;
			// The animal's hand takes the stick by its trigger; a sprinkle sticks to the candy by its own.
			SceneData.Add<BoxCollider2D>(ff.hand.gameObject).isTrigger = true;
			Prefab<BoxCollider>("Prefabs/game2/snow");
			ff.prefab_BottleUse = Same(ff.prefab_BottleUse, Resources.Load("Prefabs/game2/bottleUse"));
			ff.prefab_StickUse_Sphere = Same(ff.prefab_StickUse_Sphere, Resources.Load("Prefabs/game2/stickUse_sphere"));
			ff.prefab_StickUse_Capsule = Same(ff.prefab_StickUse_Capsule, Resources.Load("Prefabs/game2/stickUse_capsule"));
			ff.prefab_StickUse_Heart = Same(ff.prefab_StickUse_Heart, Resources.Load("Prefabs/game2/stickUse_heart"));
			ff.prefab_Snow = Same(ff.prefab_Snow, Resources.Load("Prefabs/game2/snow"));
			ff.prefab_Powder = Same(ff.prefab_Powder, Resources.Load("Prefabs/game2/powder"));
			ff.handTip.res_Hand = Same(ff.handTip.res_Hand, Hand());
			EndPanel(ff.btnPanel);
		}

		/// <summary>A rack's item hanging below its anchor.</summary>
		static void Game2Hang<T>(GameObject rack, string anchor, string item, int i, float top, float below) where T : Component
		{
			GameObject a = SceneData.NewObject(anchor, rack.transform);
			a.transform.localPosition = new Vector3(-400 + 200 * i, top, 0);
			SceneData.Add<T>(SceneData.NewObject(item, a.transform)).transform.localPosition = new Vector3(0, below, 0);
		}

		/// <summary>The prefabs' scripts and wiring, given once (the assets outlive the scene).</summary>
		static void Game2Prefabs()
		{
			GameObject bottle = (GameObject)Resources.Load("Prefabs/game2/bottleUse");
			if (bottle.GetComponents<BottleUse>().Length > 0) return;
			// The bottle's tweens are its own: it flies to the machine, then grows, then its cap opens.
			BottleUse bu = bottle.AddComponent<BottleUse>();
			bu.tp = OnFinished(SceneData.Add<TweenPosition>(bottle), bu, "PlayScaleAni");
			bu.ts = OnFinished(SceneData.Add<TweenScale>(bottle), bu, "PlayOpenCapAni");
			bu.tr = SceneData.Add<TweenRotation>(bottle);
			bu.ta = SceneData.Add<TweenAlpha>(bottle);
			SceneData.Fill(bu);
			// SetBottleColor turns on the one effect of the colour.
			bu.effectSingle.gameObject.SetActive(false);
			bu.effectMulti.gameObject.SetActive(false);
			foreach (string shape in new[] { "sphere", "capsule", "heart" })
			{
				GameObject stick = (GameObject)Resources.Load("Prefabs/game2/stickUse_" + shape);
				StickUse su = stick.AddComponent<StickUse>();
				su.ts = SceneData.Add<TweenScale>(stick);
				// The candy catches the sprinkles: its script and its trigger are on the candy itself.
				su.candy = SceneData.Add<UISprite>(SceneData.NewObject("candy", stick.transform));
				su.candyScript = su.candy.gameObject.AddComponent<Candy>();
				su.candy.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				SceneData.Fill(su);
			}
			// A sprinkle waits inactive in the pool until CreatSnow places it.
			((GameObject)Resources.Load("Prefabs/game2/snow")).SetActive(false);
		}
	}
}
