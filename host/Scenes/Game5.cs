// Scene "game5": the game room. The coin slot (MachineUI) and, beside it, the inactive game room that
// the coin switches on: eight floors with their boxes and the "over" mark at the top, eight stars, the
// border lights and the replay/return panel.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game5()
		{
			Rig();
			MachineUI slot = Script<MachineUI>();
			// The coin's flight into the slot ends in its On Finished.
			OnFinished(SceneData.Add<TweenPosition>(slot.moneyS[0]), slot, "MoneyTPAniOver");
			// The room is no child of the slot, which switches itself off; it waits inactive, and
			// in NGUI's root scale (2 / manualHeight world units a pixel), which the player's walk
			// (Translate, in world units) is made for.
			GameRoom room = slot.gameRoom;
			room.transform.SetParent(uiRoot.transform, false);
			room.transform.localScale = Vector3.one * (2f / uiRoot.GetComponent<UIRoot>().manualHeight);
			room.gameObject.SetActive(false);
			for (int i = 1; i <= 8; i++)
			{
				GameRoomFloor floor = SceneData.Add<GameRoomFloor>(SceneData.NewObject(i.ToString(), room.go_Floors.transform));
				floor.transform.localPosition = new Vector3(0, (i - 1) * 390, 0);
				// The box the player meets is its frame, with the animal inside.
				Object.DestroyImmediate(floor.go_Box);
				floor.go_Box = floor.box.gameObject;
				SceneData.Add<BoxCollider2D>(floor.go_Box).isTrigger = true;
				floor.box.spriteName = "s207_frame";
				floor.icon.transform.SetParent(floor.go_Box.transform, false);
				floor.icon.gameObject.SetActive(false);
			}
			// The top, met after the last climb.
			GameObject over = SceneData.NewObject("over", room.go_Floors.transform);
			over.transform.localPosition = new Vector3(0, 8 * 390, 0);
			SceneData.Add<BoxCollider2D>(over).isTrigger = true;
			for (int i = 1; i <= 8; i++)
			{
				// A star pops in; the end of its tween plays the star particle.
				TweenScale pop = OnFinished(SceneData.Add<TweenScale>(SceneData.NewObject("star" + i, room.go_Star.transform)), room, "StarAniOver");
				pop.from = Vector3.zero;
				pop.duration = 0.5f;
			}
			room.go_WinLight.SetActive(false);
			EndPanel(room.btnPanel);
		}
	}
}
