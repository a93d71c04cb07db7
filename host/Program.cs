// The start: plays the Unity player's part. Builds scene "main", then reads one command a line from
// standard input (see README.md) and runs the game frame by frame until "quit" or the end of the input.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Player.Start("main");
			string line;
			while (!Player.Quit && (line = Console.ReadLine()) != null)
				Player.Command(line);
			return 0;
		}
	}
}
