// Scene "main": the title. MainGame with its parent gate and parents' area.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Main()
		{
			Rig();
			MainGame game = Script<MainGame>();
			// The play button pops in; its tween's On Finished turns its collider back on.
			TweenScale pop = OnFinished(SceneData.Add<TweenScale>(game.go_PlayBtn), game, "PlayBtnTsOver");
			pop.from = Vector3.zero;
			pop.duration = 0.5f;
			game.go_ParentsBtn.SetActive(false);
			game.gate.gameObject.SetActive(false);
			game.center.gameObject.SetActive(false);
		}
	}
}
