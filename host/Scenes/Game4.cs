// Scene "game4": the juice bar.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game4()
		{
			Rig();
			Script<Juice>();
		}
	}
}
