// Scene "game5": the game room.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game5()
		{
			Rig();
			Script<MachineUI>();
		}
	}
}
