// Scene "game1": the supermarket. Container holds the shelf goods item0..item59 and nothing else; the
// background, arrows, trolley, request board, the four animals and the end panel are its siblings.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game1()
		{
			Rig();
			// NGUI's root scales the UI to 2/height world units (its camera's size is 1): the shelves'
			// limits, x 0 to -4.3, are world units, their step of 17 is local.
			uiRoot.transform.localScale = Vector3.one * (2f / uiRoot.GetComponent<UIRoot>().manualHeight);
			uiRoot.transform.Find("Camera").GetComponent<Camera>().orthographicSize = 1;
			Container c = Script<Container>();
			foreach (Transform t in c.transform) t.SetParent(uiRoot.transform, false);
			Object.DestroyImmediate(c.com_donut.gameObject);

			// The goods on three shelves of 20, each of a type setItemTexture knows; items 9-12 get
			// this round's shoes.
			int[] kinds = { 0, 1, 2, 3, 4, 5, 6, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38,
				112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124 };
			for (int i = 0, k = 0; i < 60; i++)
			{
				items item = SceneData.Add<items>(SceneData.NewObject("item" + i, c.transform));
				item.in_type = i >= 9 && i <= 12 ? 7 : kinds[k++ % kinds.Length];
				item.transform.localPosition = new Vector3(-420 + i % 20 * 135, 220 - i / 20 * 150, 0);
			}

			bg back = c.gobj_BG.AddComponent<bg>();
			back.leftBtn = c.leftBtn;
			back.rightBtn = c.rightBtn;
			back.gobj_itemsContainer = c.gameObject;
			foreach (GameObject arrow in new[] { c.leftBtn, c.rightBtn })
			{
				TweenScale pulse = SceneData.Add<TweenScale>(arrow);
				pulse.to = Vector3.one * 1.2f;
				pulse.style = UITweener.Style.PingPong;
				pulse.duration = 0.5f;
				arrow.SetActive(false);
			}
			c.leftBtn.transform.localPosition = new Vector3(-460, 0, 0);
			c.rightBtn.transform.localPosition = new Vector3(460, 0, 0);

			// The trolley is the drop target; the goods put in it rock and leave with it.
			c.gobj_trolleyBox.AddComponent<trolleyBox>().itemsContainer = c.gameObject;
			c.gobj_trolleyBox.transform.localPosition = new Vector3(-200, -260, 0);
			TweenRotation rock = SceneData.Add<TweenRotation>(c.gobj_trolleyBox);
			rock.from = new Vector3(0, 0, -3);
			rock.to = new Vector3(0, 0, 3);
			rock.style = UITweener.Style.PingPong;
			rock.duration = 0.3f;

			foreach (GameObject actor in new[] { c.gobj_donut, c.gobj_rabbit, c.gobj_cat, c.gobj_mouse })
			{
				donutAnimationScript d = actor.AddComponent<donutAnimationScript>();
				d.gobj_container = c.gameObject;
				d.gobj_Trolley = c.gobj_trolleyBox;
				actor.transform.localPosition = new Vector3(-380, -250, 0);
				actor.SetActive(false);
			}

			// The request board: six icons that pop in, each with a tick shown when it is met.
			GameObject[] icons = { c.gobj_itemOnRequestBoard_0, c.gobj_itemOnRequestBoard_1, c.gobj_itemOnRequestBoard_2,
				c.gobj_itemOnRequestBoard_3, c.gobj_itemOnRequestBoard_4, c.gobj_itemOnRequestBoard_5 };
			GameObject[] marks = { c.gobj_MarkOnRequestBoard_0, c.gobj_MarkOnRequestBoard_1, c.gobj_MarkOnRequestBoard_2,
				c.gobj_MarkOnRequestBoard_3, c.gobj_MarkOnRequestBoard_4, c.gobj_MarkOnRequestBoard_5 };
			for (int i = 0; i < 6; i++)
			{
				icons[i].transform.localPosition = marks[i].transform.localPosition = new Vector3(-300 + i * 120, 330, 0);
				SceneData.Add<TweenScale>(icons[i]).from = Vector3.one * 1.2f;
				icons[i].SetActive(false);
				marks[i].SetActive(false);
			}

			EndPanel(c.btnPanel);

			TweenPosition drop = Prefab<TweenPosition>("item_animation_0");
			drop.from = new Vector3(0, 60, 0);
			drop.duration = 0.3f;
			drop.enabled = true;
		}
	}
}
