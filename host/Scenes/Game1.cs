// Scene "game1": the supermarket.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game1()
		{
			Rig();
			Script<Container>();
		}
	}
}
