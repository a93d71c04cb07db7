// Scene "game7": fireworks.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game7()
		{
			Rig();
			Script<BoxScript>();
		}
	}
}
