// Scene "game3": the vending machine.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game3()
		{
			Rig();
			Script<VendingMachine>();
		}
	}
}
