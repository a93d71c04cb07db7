// Scene "game6": the cinema. Cinema with its grid of six film cards, the projector (its reels and light
// beside go_CameraMachine), the screen, the mask and the home button.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game6()
		{
			Rig();
			Cinema cinema = Script<Cinema>();
			// The cards fly in with the grid; its tween's On Finished makes them clickable.
			TweenPosition fly = OnFinished(SceneData.Add<TweenPosition>(cinema.grid.gameObject), cinema, "GridTPAniOver");
			fly.from = new Vector3(0, -800, 0);
			for (int i = 0; i < 6; i++)
			{
				CinemaItem card = SceneData.Add<CinemaItem>(SceneData.NewObject("cinemaItem" + i, cinema.grid.transform));
				card.transform.localPosition = new Vector3(-500 + i * 200, 0, 0);
				card.ts.to = Vector3.zero;
				card.ts.duration = 0.5f;
			}
			// Beside the projector: its two reels, which spin, and its light, off until a film starts.
			foreach (string reel in new[] { "Sprite", "Sprite2" })
			{
				TweenRotation spin = SceneData.Add<TweenRotation>(SceneData.NewObject(reel, cinema.transform));
				spin.to = new Vector3(0, 0, -360);
				spin.style = UITweener.Style.Loop;
			}
			SceneData.NewObject("light", cinema.transform).SetActive(false);
			cinema.ta_Mask.from = 0;
		}
	}
}
