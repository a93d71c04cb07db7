// Scene "game2": candy floss.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game2()
		{
			Rig();
			Script<FairyFloss>();
		}
	}
}
