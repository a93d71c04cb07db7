// Scene "loading": the loading view or the rotate-device prompt between two scenes.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Loading()
		{
			Rig();
			global::Loading loading = Script<global::Loading>();
			// The prompt blinks: its looping clip's events hide and show the prompt's sprite.
			SceneData.Add<Animator>(loading.gameObject).AddState("blink",
				Clip("blink", 1f, true, 0.5f, "HiddenPortrait", 0.5f, "HiddenRight", 1f, "ShowPortrait", 1f, "ShowRight"), null);
		}
	}
}
