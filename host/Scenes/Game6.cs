// Scene "game6": the cinema.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game6()
		{
			Rig();
			Script<Cinema>();
		}
	}
}
