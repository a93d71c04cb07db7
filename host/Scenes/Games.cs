// Scenes "game1".."game7": the mini-games (each gets its own description file as it is joined).
namespace Host
{
	public static partial class Scenes
	{
		public static void Game1() { Rig(); Script<Container>(); }
		public static void Game2() { Rig(); Script<FairyFloss>(); }
		public static void Game3() { Rig(); Script<VendingMachine>(); }
		public static void Game4() { Rig(); Script<Juice>(); }
		public static void Game5() { Rig(); Script<MachineUI>(); }
		public static void Game6() { Rig(); Script<Cinema>(); }
		public static void Game7() { Rig(); Script<BoxScript>(); }
	}
}
